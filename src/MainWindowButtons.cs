/*
 * Names main-window buttons with explicit values 0 to 5 in declaration order. All of them carry
 * the Database_ prefix.
 */
namespace Salary
{
    public enum MainWindowButtons
    {
        /// <summary>
        /// Database
        /// </summary>
        Database_Transfer = 0,
        Database_Buys = 1,
        Database_FormalInvoice = 2,
        Database_Cheques = 3,
        Database_Payments = 4,
        Database_WarrantyCards = 5,
    }
}
