/*
 * Entity for a formal good: an optional selling price, its owning company and the formal invoice
 * rows that reference it.
 */
namespace Salary
{
    using System;
    using System.Collections.Generic;
    
    public partial class FormalGoods
    {
        public FormalGoods()
        {
            // Starts empty so that adding to FormalFactors on a new good never meets null.
            this.FormalFactors = new HashSet<FormalFactors>();
        }
    
        public int Id { get; set; }
        public Nullable<int> SellPhi { get; set; }
        public int CompanyId { get; set; }
    
        public virtual ICollection<FormalFactors> FormalFactors { get; set; }
        public virtual tCompany tCompany { get; set; }
    }
}
