/*
 * Holds the totals that SalaryExtensions.CalculateMission accumulates over one set of mission
 * presences.
 */
namespace Salary.Classes.Salaries
{
    public class MissionResult
    {
        public int MissionDays { get; set; }
        public int EncouragementLeaveDays { get; set; }
        public double EncouragementLeaveHours { get; set; }
        public int WorkDaysInHolidays { get; set; }
    }
}
