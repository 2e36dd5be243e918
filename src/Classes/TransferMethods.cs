/*
 * Barbari is fixed at 1, and the later members count up from it to Hozoori at 4.
 */
namespace Salary.Classes
{
    internal enum TransferMethods
    {
        Barbari = 1,
        Door2Door,
        Peik,
        Hozoori
    }
}
