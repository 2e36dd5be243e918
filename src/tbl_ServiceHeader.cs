/*
 * Groups one customer's service visit: entry and exit dates, a note, a displayed number, and the
 * service lines under it.
 */
namespace Salary
{
    using System;
    using System.Collections.Generic;
    
    public partial class tbl_ServiceHeader
    {
        public tbl_ServiceHeader()
        {
            this.tbl_Services = new HashSet<tbl_Services>();
        }
    
        public int pkServiceHeadId { get; set; }
        /// <summary>
        /// Nullable, so a header can exist without a customer.
        /// </summary>
        public Nullable<int> fkCustomerId { get; set; }
        public Nullable<System.DateTime> EnterDate { get; set; }
        public Nullable<System.DateTime> ExitDate { get; set; }
        public string Explain { get; set; }
        /// <summary>
        /// ShownId is kept apart from the primary key pkServiceHeadId.
        /// </summary>
        public int ShownId { get; set; }
    
        public virtual customers customers { get; set; }
        public virtual ICollection<tbl_Services> tbl_Services { get; set; }
    }
}
