/*
 * Names customer kinds with explicit values 2, 3 and 6, so 0 matches no member.
 */
using FirstFloor.ModernUI.Presentation;

namespace Salary.Classes
{
    enum CustomerTypes
    {
        Hamkar = 2,
        TaaminKonandeh = 3,
        Nemayandeh = 6
    }
}
