/*
 * One service line on a header, optionally tied to a component, with warranty flags and public and
 * internal notes.
 */
namespace Salary
{
    using System;
    
    public partial class tbl_Services
    {
        public int ID { get; set; }
        public string Explain { get; set; }
        public Nullable<bool> IsWarranty { get; set; }
        public Nullable<int> fkHeaderID { get; set; }
        public Nullable<int> fkComponentID { get; set; }
        /// <summary>
        /// ShowWarrantyData is nullable, like IsWarranty, so it can be left unset.
        /// </summary>
        public Nullable<bool> ShowWarrantyData { get; set; }
        public string InternalExplain { get; set; }
    
        public virtual Component Component { get; set; }
        public virtual tbl_ServiceHeader tbl_ServiceHeader { get; set; }
    }
}
