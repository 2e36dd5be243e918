/*
 * Payment summary per person and month; Year, Month and PersonId are all nullable, unlike the
 * other salary records.
 */
namespace Salary
{
    using System;
    
    public partial class vSalaryPayment
    {
        public Nullable<int> Year { get; set; }
        public Nullable<int> Month { get; set; }
        public Nullable<int> PersonId { get; set; }
        /// <summary>
        /// Payment is the only required amount; Total, Car, MissonCost and TotalWithoutCar may be
        /// null.
        /// </summary>
        public long Payment { get; set; }
        public Nullable<long> Total { get; set; }
        public Nullable<long> Car { get; set; }
        public Nullable<long> MissonCost { get; set; }
        public Nullable<long> TotalWithoutCar { get; set; }
        public int PersonalNumber { get; set; }
        public string FullName { get; set; }
        public int CompanyId { get; set; }
    }
}
