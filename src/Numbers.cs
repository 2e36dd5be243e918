/*
 * Entity classes for components, which carry a serial, an int Type and an optional date alongside
 * a type1 reference, and for confidentiality levels that group Documents. Their constructors
 * create empty HashSets for the collections, so new objects accept additions without null checks,
 * while single references such as type1 and tCompany start null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;




namespace Salary
{
    public class Component
    {
        public Component()
        {
            this.tbl_Services = new System.Collections.Generic.HashSet<tbl_Services>();
            this.WarrantyCardsComponents = new System.Collections.Generic.HashSet<WarrantyCardsComponents>();
        }

        public int ID { get; set; }
        public string Serial { get; set; }
        public int Type { get; set; }
        /// <summary>
        /// Nullable&lt;DateTime&gt;, so a component can have no date at all.
        /// </summary>
        public Nullable<System.DateTime> sdate { get; set; }
        public string Explain { get; set; }
        public int CompanyId { get; set; }

        public virtual type type1 { get; set; }
        public virtual ICollection<tbl_Services> tbl_Services { get; set; }
        public virtual ICollection<WarrantyCardsComponents> WarrantyCardsComponents { get; set; }
        public virtual tCompany tCompany { get; set; }
    }
    public class ConfidentialityLevel
    {
        public ConfidentialityLevel()
        {
            this.Documents = new System.Collections.Generic.HashSet<Documents>();
        }

        public int Id { get; set; }
        public string Description { get; set; }
        public byte[] RowVersion { get; set; }

        public virtual ICollection<Documents> Documents { get; set; }
    }

}
