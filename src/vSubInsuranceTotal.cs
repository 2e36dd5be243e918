/*
 * Totals for one AgreementId, Year and Month, each a nullable decimal, plus strings for the
 * company name, address, principal and file name.
 */
namespace Salary
{
    using System;
    
    public partial class vSubInsuranceTotal
    {
        public int Year { get; set; }
        public int Month { get; set; }
        public int AgreementId { get; set; }
        /// <summary>
        /// NoRecords is a nullable int count, so null and zero records are distinct.
        /// </summary>
        public Nullable<int> NoRecords { get; set; }
        public Nullable<decimal> TotalDays { get; set; }
        public Nullable<decimal> TotalDailyWage { get; set; }
        public Nullable<decimal> TotalSpouse { get; set; }
        public Nullable<decimal> TotalSanavat { get; set; }
        public Nullable<decimal> TotalMonthWage { get; set; }
        public Nullable<decimal> TotalBenefit { get; set; }
        public Nullable<decimal> TotalMashmool { get; set; }
        public Nullable<decimal> TotalTotal { get; set; }
        public Nullable<decimal> TotalEmployeeInsurance { get; set; }
        public Nullable<decimal> TotalEmployerInsurance { get; set; }
        public Nullable<decimal> TotalUnemploymentInsurance { get; set; }
        public int CompanyId { get; set; }
        /// <summary>
        /// Desctiption and AgreementRow use the same names as in vInsuraceAgreementTotal.
        /// </summary>
        public string Desctiption { get; set; }
        public string AgreementRow { get; set; }
        public string CompanyName { get; set; }
        public string CompanyAddress { get; set; }
        public string PrincipalName { get; set; }
        public string FileName { get; set; }
        public Nullable<decimal> TotalInsurance { get; set; }
    }
}
