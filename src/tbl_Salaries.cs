/*
 * Entity of one person's payroll for a Year and Month. It holds the wage and attendance inputs,
 * each addition and deduction as its own integer column, and person fields of its own (job, start,
 * entrance and exit dates) kept on the row instead of read through a navigation.
 */
namespace Salary
{
    using System;
    
    public partial class tbl_Salaries
    {
        public int pkID { get; set; }
        /// <summary>
        /// fkPerson is a plain int without a navigation on this entity, so loading a salary's
        /// person takes a separate query by this id.
        /// </summary>
        public int fkPerson { get; set; }
        public int Year { get; set; }
        public int Month { get; set; }
        /// <summary>
        /// Amounts are whole ints, while WorkDays, NormalLeave and WithoutWageLeave are doubles and
        /// so can hold fractional days such as 22.5.
        /// </summary>
        public int DailyWage { get; set; }
        public double WorkDays { get; set; }
        public int OvertimeWage { get; set; }
        public int OverTimeHours { get; set; }
        public int OutOfficeTimeMissionHours { get; set; }
        public int InOfficeTimeMissionHours { get; set; }
        public int InOfficeTimeMissionHoursOnWay { get; set; }
        public int InOfficeTimeMissionHoursRest { get; set; }
        public int OutCityMissionWage { get; set; }
        public int OutStateMissionDay { get; set; }
        public int OutCountryMissionDays { get; set; }
        public int House { get; set; }
        public int Bon { get; set; }
        public int Spouse { get; set; }
        public int Aelemandi { get; set; }
        public int Benefit { get; set; }
        public int Transportation { get; set; }
        public int Reward { get; set; }
        public int BuyLeaves { get; set; }
        public int Eidy { get; set; }
        public int OtherAdds { get; set; }
        public int MealAllowance { get; set; }
        public int Karaneh { get; set; }
        public int CarCostPerKilometer { get; set; }
        public int CarKilometer { get; set; }
        public int Sanavat { get; set; }
        public int JomeKariHours { get; set; }
        public int JomeKaryWage { get; set; }
        public int Mission { get; set; }
        public int MissionCosts { get; set; }
        public int Insurance { get; set; }
        public int Loan { get; set; }
        public int JarimehTaakhir { get; set; }
        public int OtherPenalty { get; set; }
        public double NormalLeave { get; set; }
        public double WithoutWageLeave { get; set; }
        public string Explain { get; set; }
        public int Tax { get; set; }
        public int BimehTakmili { get; set; }
        public int Mosaedi { get; set; }
        /// <summary>
        /// Holds an InsuranceTypes value.
        /// </summary>
        public int InsuranceType { get; set; }
        public bool KarSaati { get; set; }
        public int MashmoolBimeh { get; set; }
        public int FixSpouse { get; set; }
        public int FixSanavat { get; set; }
        public int FixAelemandi { get; set; }
        /// <summary>
        /// Read by AddInsurance: PersonStartWork limits the month's holidays, and the other three
        /// are copied into the tInsurance row.
        /// </summary>
        public Nullable<System.DateTime> PersonStartWork { get; set; }
        public Nullable<System.DateTime> PersonEntranceDate { get; set; }
        public Nullable<System.DateTime> PersonExitDate { get; set; }
        public int PersonJobId { get; set; }
        public bool IsApproved { get; set; }
        /// <summary>
        /// Base name of the slip files (FileName.pdf, FileName.jpg); a new salary gets a new Guid.
        /// </summary>
        public System.Guid FileName { get; set; }
        public byte[] RowVersion { get; set; }
    
        /// <summary>
        /// Months is the only navigation this entity carries.
        /// </summary>
        public virtual Months Months { get; set; }
    }
}
