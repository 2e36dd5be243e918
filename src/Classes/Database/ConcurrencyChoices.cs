/*
 * Two concurrency choices with implicit values: User is 0 and Database is 1.
 */
using FirstFloor.ModernUI.Presentation;

namespace Salary.Classes.Database
{
    public enum ConcurrencyChoices
    {
        User, 
        Database
    }
}
