/*
 * Defines numbered actions. Each member has an explicit integer, so the number identifies it
 * rather than its position in the list. The values are declared out of order and leave gaps, such
 * as 16, 18, 23, 30 and 36 to 40.
 */
namespace Salary.Classes
{
    public enum Actions
    {
        AddCustomer = 1,
        EditMiscellaneousCustomer = 15,
        CanViewSuppliers = 22,
        AddTransfer = 2,
        AddService = 3,
        AddInk = 4,
        AddArchive = 5,
        ChangeBuys = 6,
        AddFormalFactor = 7,
        AddCheque = 8,
        ChangeTransfer = 9,
        AddComponent = 10,
        ChangeArchive = 11,
        ManualQuery = 12,
        AddSalary = 13,
        ShowSalary = 14,
        AddWorkingPerson = 21,
        ApproveSalaryFish = 27,
        PaySalary = 28,
        EditDocuments = 17,
        /// <summary>
        /// ShowDocuments1 to ShowDocuments5 take the consecutive values 41 to 45, so casting any
        /// integer in that range yields one of them.
        /// </summary>
        ShowDocuments1 = 41,
        ShowDocuments2 = 42,
        ShowDocuments3 = 43,
        ShowDocuments4 = 44,
        ShowDocuments5 = 45,
        AddLetterSigner = 29,
        EditLetters = 19,
        /// <summary>
        /// ShowLetter1 to ShowLetter5 likewise take the consecutive values 31 to 35.
        /// </summary>
        ShowLetter1 = 31,
        ShowLetter2 = 32,
        ShowLetter3 = 33,
        ShowLetter4 = 34,
        ShowLetter5 = 35,
        AddUser = 20,
        ViewStock = 24,
        EditStock = 25,
        ViewFullSellSummery = 26,
    }
}
