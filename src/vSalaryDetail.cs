/*
 * Monthly salary detail per person and company with name and personal number added. Unlike
 * View_Salaries, most money fields here are nullable long.
 */
namespace Salary
{
    using System;
    
    public partial class vSalaryDetail
    {
        public int PersonId { get; set; }
        public int Year { get; set; }
        public int Month { get; set; }
        public int CompanyId { get; set; }
        public string FullName { get; set; }
        public int PersonalNumber { get; set; }
        /// <summary>
        /// ComeLateHours and WorkDays are double; OverTimeHours, OutStateMissionDay,
        /// OutCountryMissionDays and JomeKariHours are required ints.
        /// </summary>
        public double ComeLateHours { get; set; }
        public Nullable<long> DailyWage { get; set; }
        public double WorkDays { get; set; }
        public Nullable<long> OvertimeWage { get; set; }
        public int OverTimeHours { get; set; }
        /// <summary>
        /// InStateMissionHour is a nullable int here but a plain int in View_Salaries.
        /// </summary>
        public Nullable<int> InStateMissionHour { get; set; }
        public int OutStateMissionDay { get; set; }
        public int OutCountryMissionDays { get; set; }
        public Nullable<long> JomeKari { get; set; }
        public Nullable<long> Karaneh { get; set; }
        public Nullable<long> Tax { get; set; }
        public Nullable<long> BimehTakmili { get; set; }
        public Nullable<long> Mosaedi { get; set; }
        public Nullable<long> House { get; set; }
        public Nullable<long> Bon { get; set; }
        public Nullable<long> Car { get; set; }
        /// <summary>
        /// CarKilometer and CarCostPerKilometer are nullable long here and plain int in
        /// View_Salaries.
        /// </summary>
        public Nullable<long> CarKilometer { get; set; }
        public Nullable<long> CarCostPerKilometer { get; set; }
        public Nullable<long> Aelemandi { get; set; }
        public Nullable<long> MissionCost { get; set; }
        public Nullable<long> Reward { get; set; }
        public Nullable<long> Transportation { get; set; }
        public Nullable<long> BuyLeaves { get; set; }
        public Nullable<long> OtherAdds { get; set; }
        public Nullable<long> Eidy { get; set; }
        public Nullable<long> Sanavat { get; set; }
        public Nullable<long> Benefit { get; set; }
        public Nullable<long> Loan { get; set; }
        public Nullable<long> Insurance { get; set; }
        public Nullable<long> JarimehTaakhir { get; set; }
        public Nullable<long> OtherPenalty { get; set; }
        public Nullable<long> Hoghogh { get; set; }
        public Nullable<long> Azefekar { get; set; }
        public Nullable<long> Mission { get; set; }
        public Nullable<long> Additions { get; set; }
        public Nullable<long> Deductions { get; set; }
        /// <summary>
        /// Total can be null, which is distinct from a zero total.
        /// </summary>
        public Nullable<long> Total { get; set; }
        public Nullable<long> MealAllowance { get; set; }
        public Nullable<long> JomeKaryWage { get; set; }
        public int JomeKariHours { get; set; }
    }
}
