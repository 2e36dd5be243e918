/*
 * Lookup of invoice patterns. Each one lists the formal factor headers that use it, starting from
 * an empty set.
 */
namespace Salary
{
    using System.Collections.Generic;
    
    public partial class tInvoicePattern
    {
        public tInvoicePattern()
        {
            this.FormalFactorHeaders = new HashSet<FormalFactorHeaders>();
        }
    
        public int Id { get; set; }
        public string Description { get; set; }
    
        public virtual ICollection<FormalFactorHeaders> FormalFactorHeaders { get; set; }
    }
}
