/*
 * Banks with explicit values 0 to 5; TejaratCD is 0, making it the enum's default value.
 */
using System.Security.Policy;

namespace Salary.Classes.Salaries
{
    public enum PaymentBanks
    {
        Sheba = 1,

        Resalat = 2,
        Tejarat = 3,
        Sepah = 4,
        Mellat = 5,
        TejaratCD = 0
    }

}
