/*
 * Two members with implicit values: Sell is 0 and Buy is 1.
 */
namespace Salary.Classes
{
    internal enum TTMS_Type
    {
        Sell,
        Buy,
    }
}
