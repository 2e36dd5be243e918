/*
 * Defines a company worker category with its pay rates and allowances, its late penalty factor and
 * insurance type, and the persons in it.
 */
namespace Salary
{
    using System.Collections.Generic;
    
    public partial class tbl_WorkerType
    {
        public tbl_WorkerType()
        {
            this.tbl_Persons = new HashSet<tbl_Persons>();
        }
    
        public int pkID { get; set; }
        public string WorkerTypeDesc { get; set; }
        /// <summary>
        /// Rates and allowances are whole-number amounts. FactorComeLatePenalty is the only
        /// fractional value.
        /// </summary>
        public int DailyWage { get; set; }
        public int OvertimeWage { get; set; }
        public int InCityMissionWage { get; set; }
        public int OutCityMissionWage { get; set; }
        public int OutCountyMissionWage { get; set; }
        public double FactorComeLatePenalty { get; set; }
        public int Insurance { get; set; }
        public int HOUSE { get; set; }
        public int BON { get; set; }
        public int Aelemandi { get; set; }
        public int Benefit { get; set; }
        /// <summary>
        /// InsuranceType is the key behind the tbl_InsuranceType navigation.
        /// </summary>
        public int InsuranceType { get; set; }
        public int Sanavat { get; set; }
        public int Transport { get; set; }
        public int CompanyId { get; set; }
        public int Spouse { get; set; }
        /// <summary>
        /// IsActive lets a category be retired while persons still reference it.
        /// </summary>
        public bool IsActive { get; set; }
        public byte[] RowVersion { get; set; }
    
        public virtual tbl_InsuranceType tbl_InsuranceType { get; set; }
        public virtual ICollection<tbl_Persons> tbl_Persons { get; set; }
    }
}
