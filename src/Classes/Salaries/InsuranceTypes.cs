/*
 * Three insurance kinds with explicit values 1 to 3, so 0 matches no member.
 */
using Salary.Models;

namespace Salary.Classes.Salaries
{
    public enum InsuranceTypes
    {
        Fix = 1,
        Variable = 2,
        WithoutInsurace = 3,
    }
}
