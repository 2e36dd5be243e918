/*
 * Forms a company-scoped category tree of item types. A row points to an optional parent and lists
 * its child categories and the type rows filed under it.
 */
namespace Salary
{
    using System;
    using System.Collections.Generic;
    
    public partial class TypeMainCategory
    {
        public TypeMainCategory()
        {
            this.type = new HashSet<type>();
            this.TypeMainCategory1 = new HashSet<TypeMainCategory>();
        }
    
        public int ID { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Null for a top-level category. Otherwise it refers to the row exposed as
        /// TypeMainCategory2.
        /// </summary>
        public Nullable<int> fkParent { get; set; }
        public string Description { get; set; }
        public string PersianName { get; set; }
        public int CompanyId { get; set; }
    
        public virtual ICollection<type> type { get; set; }
        /// <summary>
        /// Child categories whose parent reference points at this row.
        /// </summary>
        public virtual ICollection<TypeMainCategory> TypeMainCategory1 { get; set; }
        public virtual TypeMainCategory TypeMainCategory2 { get; set; }
        public virtual tCompany tCompany { get; set; }
    }
}
