/*
 * Records one dispatch step of a transfer: its date, tracking code, and contact details for a
 * freight, in-person, motor courier or door-to-door handover.
 */
namespace Salary
{
    using System;
    
    public partial class TransfersPost
    {
        public int pkId { get; set; }
        /// <summary>
        /// Links the step to its parent Transfers row, reachable through the Transfers property.
        /// </summary>
        public int fkTranferId { get; set; }
        public System.DateTime Date { get; set; }
        public string trackingCode { get; set; }
        public string barbari_postPlace { get; set; }
        public string barbari_postPhone { get; set; }
        public string barbari_getPlace { get; set; }
        public string barbari_getPhone { get; set; }
        public string inPerson_name { get; set; }
        public string inPerson_number { get; set; }
        public string motor_name { get; set; }
        public string motor_phone { get; set; }
        public Nullable<int> door2door_typeId { get; set; }
        /// <summary>
        /// Required here, while the fkTransferMethod on Transfers is nullable.
        /// </summary>
        public int fkTransferMethod { get; set; }
        public string ImageUrl { get; set; }
    
        public virtual tbl_Door2doorServices tbl_Door2doorServices { get; set; }
        public virtual Transfers Transfers { get; set; }
        public virtual TransfersMothods TransfersMothods { get; set; }
    }
}
