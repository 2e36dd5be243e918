/*
 * Per-person totals record with bank and contact fields; it holds data only.
 */
namespace Salary
{
    using System;
    
    public partial class View_Dept
    {
        public int fkPerson { get; set; }
        public string FullName { get; set; }
        public long TotalSalary { get; set; }
        /// <summary>
        /// TotalPayments and Dept are nullable while TotalSalary is not, so readers must allow null
        /// in the first two.
        /// </summary>
        public Nullable<long> TotalPayments { get; set; }
        public Nullable<long> Dept { get; set; }
        public string BankAccount { get; set; }
        public string Mobile { get; set; }
        public int CompanyId { get; set; }
        public Nullable<int> BankId { get; set; }
    }
}
