/*
 * Describes one customer type by ID and explanation, and holds the customers of that type.
 */
namespace Salary
{
    using System.Collections.Generic;
    
    public partial class tbl_CustomerType
    {
        public tbl_CustomerType()
        {
            // The set is never null after construction, so callers can add without checking.
            this.customers = new HashSet<customers>();
        }
    
        public int ID { get; set; }
        public string Explain { get; set; }
    
        public virtual ICollection<customers> customers { get; set; }
    }
}
