/*
 * Insurance record per person and month tied to an agreement. It has the fields of vInsurance
 * except InsurancePKId, and adds AgreementId, SubInsuranceId, PersonalNumber, the agreement
 * description and row, and TotalInsurance.
 */
namespace Salary
{
    using System;
    
    public partial class vSubInsurance
    {
        public string FullName { get; set; }
        public System.DateTime DateOfBirth { get; set; }
        public string IdNo { get; set; }
        public string InsuranceId { get; set; }
        public string NationalNo { get; set; }
        public int Year { get; set; }
        public int Month { get; set; }
        public int PersonId { get; set; }
        /// <summary>
        /// AgreementId has the same name and type as in vInsuraceAgreementTotal and
        /// vSubInsuranceTotal.
        /// </summary>
        public int AgreementId { get; set; }
        public System.DateTime EntranceDate { get; set; }
        /// <summary>
        /// ExitDate is the only date here that may be null.
        /// </summary>
        public Nullable<System.DateTime> ExitDate { get; set; }
        public decimal WorkDays { get; set; }
        public decimal DailyWage { get; set; }
        public decimal MonthWage { get; set; }
        public decimal Benefit { get; set; }
        public decimal Mashmool { get; set; }
        public decimal Total { get; set; }
        public Nullable<decimal> EmployeeInsurance { get; set; }
        public Nullable<decimal> EmployerInsurance { get; set; }
        public Nullable<decimal> UnemploymentInsurance { get; set; }
        public int CompanyId { get; set; }
        public string InsuranceJob { get; set; }
        public string FatherName { get; set; }
        public string ReverseFullName { get; set; }
        public string Name { get; set; }
        public string Family { get; set; }
        public string JobId { get; set; }
        public string Sex { get; set; }
        public string PlaceOfBirth { get; set; }
        public decimal Spouse { get; set; }
        public decimal Sanavat { get; set; }
        public int SubInsuranceId { get; set; }
        public int PersonalNumber { get; set; }
        public string AgreementDescription { get; set; }
        public string AgreementRow { get; set; }
        /// <summary>
        /// TotalInsurance is a nullable decimal, like the three insurance shares above it.
        /// </summary>
        public Nullable<decimal> TotalInsurance { get; set; }
    }
}
