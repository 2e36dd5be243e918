/*
 * Three sub-mission kinds with explicit values 1 to 3; 0 matches none.
 */
using System.Security.Policy;

namespace Salary.Models
{
    public enum SubMissionTypes
    {
        AtWork = 1,
        OnWay = 2,
        Rest =3
    }
}
