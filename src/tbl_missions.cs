/*
 * Describes one mission for a person, with locations, from and to dates, vehicle and type codes,
 * an optional transfer cost, detail, and optional accept and status values.
 */
namespace Salary
{
    using System;
    
    public partial class Tbl_missions
    {
        public int pkID { get; set; }
        public int fk_personID { get; set; }
        public string Locations { get; set; }
        public System.DateTime Fdate { get; set; }
        public System.DateTime Tdate { get; set; }
        public int Mvehicle { get; set; }
        public int Mtype { get; set; }
        public Nullable<int> transfer_cost { get; set; }
        public string Mdetail { get; set; }
        /// <summary>
        /// Accept is a nullable int and Status a nullable bool, so either may be unset.
        /// </summary>
        public Nullable<int> Accept { get; set; }
        public Nullable<bool> Status { get; set; }
        public byte[] RowVersion { get; set; }
    
        public virtual tbl_WorkTypes tbl_WorkTypes { get; set; }
        /// <summary>
        /// Two separate links to tbl_WorkTypes let one mission refer to two work-type rows at once.
        /// </summary>
        public virtual tbl_WorkTypes tbl_WorkTypes1 { get; set; }
        public virtual tbl_Persons tbl_Persons { get; set; }
    }
}
