/*
 * Holds one shipment to a customer: up to three address lines, package count, declared value,
 * contact person, optional transfer methods, and the TransfersPost entries recorded for it.
 */
namespace Salary
{
    using System;
    using System.Collections.Generic;
    
    public partial class Transfers
    {
        public Transfers()
        {
            // Starting with an empty set lets callers add posts to a new transfer without a null
            // check.
            this.TransfersPost = new HashSet<TransfersPost>();
        }
    
        public int Id { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string Address3 { get; set; }
        public int fkCustomerID { get; set; }
        /// <summary>
        /// Both flags are nullable, so a row can leave either one unset rather than false.
        /// </summary>
        public Nullable<bool> HasFactor { get; set; }
        public Nullable<bool> HasServicePapar { get; set; }
        public Nullable<System.DateTime> TrasnferDate { get; set; }
        public Nullable<int> NoPackages { get; set; }
        public string Person { get; set; }
        public string Mobile { get; set; }
        public Nullable<long> Value { get; set; }
        public Nullable<int> fkTransferMethod { get; set; }
        public Nullable<int> fkDoor2DoorTransferMethod { get; set; }
        public string Explain { get; set; }
        public string CompanyNameReplacement { get; set; }
        public byte[] RowVersion { get; set; }
    
        public virtual customers customers { get; set; }
        public virtual ICollection<TransfersPost> TransfersPost { get; set; }
        public virtual tbl_Door2doorServices tbl_Door2doorServices { get; set; }
        public virtual TransfersMothods TransfersMothods { get; set; }
    }
}
