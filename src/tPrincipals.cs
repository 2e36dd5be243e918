/*
 * Names a principal within a company, optionally linked to a customer, and lists the agreements
 * that refer to it.
 */
namespace Salary
{
    using System;
    using System.Collections.Generic;
    
    public partial class tPrincipals
    {
        public tPrincipals()
        {
            this.tAgreements = new HashSet<tAgreements>();
        }
    
        public int Id { get; set; }
        public string Name { get; set; }
        public int CompanyId { get; set; }
        /// <summary>
        /// Null when the principal has no matching customer.
        /// </summary>
        public Nullable<int> CustomerId { get; set; }
        public byte[] RowVersion { get; set; }
    
        public virtual ICollection<tAgreements> tAgreements { get; set; }
    }
}
