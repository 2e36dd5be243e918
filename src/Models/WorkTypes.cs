/*
 * Work kinds with explicit values 1 to 6, 10 and 99. MissionOutCounty (10) is declared before
 * LeaveNormal (5).
 */
namespace Salary.Models
{
    public enum WorkTypes
    {
        InOffice = 1,
        MissionInCity = 2,
        MissionInState = 3,
        MissionOutState = 4,
        MissionOutCounty = 10,
        LeaveNormal = 5,
        LeaveWithoutWage = 6,
        WorkingTime = 99

    }
}
