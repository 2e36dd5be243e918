/*
 * Row keyed by CompanyId, Year and Month; ListCount and the long Total are both nullable.
 */
namespace Salary
{
    using System;
    
    public class vTaxTotal
    {
        public Nullable<int> ListCount { get; set; }
        public int CompanyId { get; set; }
        public int Year { get; set; }
        public int Month { get; set; }
        public Nullable<long> Total { get; set; }
    }
}
