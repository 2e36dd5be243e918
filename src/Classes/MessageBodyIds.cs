/*
 * Names eight message bodies with implicit values 0 to 7 in declaration order, so inserting or
 * reordering members shifts every later number.
 */
using FirstFloor.ModernUI.Presentation;
using MailKit;
using Salary.Classes.Database;
using Salary.Models;
using Salary.Pages;
using Salary.Pages.Database;
using Salary.ViewModels;

namespace Salary.Classes
{
    public enum MessageBodyIds
    {
        Invoice_Invoice,
        Invoice_InvoiceAndDept,
        Invoice_Dept,
        Remittance,
        FormalInvoice,
        PaySalary,
        SalaryFish,
        RequestSignOfLetter
    }
}
