/*
 * Six date ranges with implicit values 0 to 5; FullYear is 4.
 */
using System.Security.Claims;

namespace Salary.Classes
{
    public enum SelectDates
    {
        FirstQuarter,
        SecondQuarter,
        ThirdQuarter,
        ForthQuarter,
        FullYear,
        LastQuarterOfLastYear
    }
}
