/*
 * Wide monthly salary record that carries PersonId, Year and Month beside one property per wage,
 * allowance, deduction and leave value. It has no logic.
 */
namespace Salary
{
    using System;
    
    public partial class View_Salaries
    {
        public int PersonId { get; set; }
        public int Year { get; set; }
        public int Month { get; set; }
        /// <summary>
        /// Amounts here are plain int, while the same-named columns in vSalaryDetail are nullable
        /// long, so moving values between them needs a cast and a null check.
        /// </summary>
        public int DailyWage { get; set; }
        /// <summary>
        /// WorkDays and the leave counts are double so fractional days fit; hour and day counts are
        /// whole ints.
        /// </summary>
        public double WorkDays { get; set; }
        public int OvertimeWage { get; set; }
        public int OverTimeHours { get; set; }
        public int OutOfficeTimeMissionHours { get; set; }
        public int InOfficeTimeMissionHours { get; set; }
        public int InCityMissionWage { get; set; }
        public int InCityMissionHour { get; set; }
        public int OutCityMissionWage { get; set; }
        public int OutCityMissionDays { get; set; }
        public int OutCountryMissionWage { get; set; }
        public int OutCountryMissionDays { get; set; }
        public int House { get; set; }
        public int Bon { get; set; }
        /// <summary>
        /// Car is nullable, while CarCostPerKilometer and CarKilometer are required ints.
        /// </summary>
        public Nullable<int> Car { get; set; }
        public int Aelemandi { get; set; }
        public int Reward { get; set; }
        public int Transportation { get; set; }
        public int BuyLeaves { get; set; }
        public int OtherAdds { get; set; }
        public int Eidy { get; set; }
        public int Sanavat { get; set; }
        public int Benefit { get; set; }
        public int MissionCost { get; set; }
        public int Loan { get; set; }
        public int Insurance { get; set; }
        public int JarimehTaakhir { get; set; }
        public int OtherPenalty { get; set; }
        public double NormalLeave { get; set; }
        public double WithoutWageLeave { get; set; }
        public double EtelajiLeave { get; set; }
        public string Explain { get; set; }
        /// <summary>
        /// Hoghogh, Azefekar, the three mission totals, Additions and Deductions are nullable, but
        /// Mission is not.
        /// </summary>
        public Nullable<int> Hoghogh { get; set; }
        public Nullable<int> Azefekar { get; set; }
        public Nullable<int> InCityMission { get; set; }
        public Nullable<int> OutCityMission { get; set; }
        public Nullable<int> OutCountryMission { get; set; }
        public int Mission { get; set; }
        public int ThisMonthComeLatePenalty { get; set; }
        public Nullable<int> Additions { get; set; }
        public Nullable<int> Deductions { get; set; }
        public int CarCostPerKilometer { get; set; }
        public int CarKilometer { get; set; }
        public bool IsApproved { get; set; }
        public int Spouse { get; set; }
        /// <summary>
        /// FileName is a Guid here, not a string as in vSubInsuranceTotal.
        /// </summary>
        public System.Guid FileName { get; set; }
        public int InStateMissionHour { get; set; }
        public int OutStateMissionDay { get; set; }
        public int JomeKari { get; set; }
        public int Karaneh { get; set; }
        public int Tax { get; set; }
        public int BimehTakmili { get; set; }
        public int Mosaedi { get; set; }
        public int MealAllowance { get; set; }
        public int JomeKariHours { get; set; }
        public int JomeKaryWage { get; set; }
        public double IncentiveLeave { get; set; }
        /// <summary>
        /// KarSaati and IsApproved are the only bool flags in this record.
        /// </summary>
        public bool KarSaati { get; set; }
        public int InsuranceType { get; set; }
        /// <summary>
        /// The Fix-prefixed values are separate ints from the like-named Insurance, Spouse,
        /// Sanavat, Aelemandi, Bon and House fields above.
        /// </summary>
        public int FixInsurace { get; set; }
        public int FixSpouse { get; set; }
        public int FixSanavat { get; set; }
        public int FixAelemandi { get; set; }
        public int FixBon { get; set; }
        public int FixHouse { get; set; }
    }
}
