/*
 * Contract for read-write invoice header fields: an Id and a separate ShownId, a date, a company
 * name, and two tax status flags.
 */
using OMEGA.HTML;
using System;

namespace Salary
{
    public interface IFormalInvoiceHeader
    {
        int Id { get; set; }
        DateTime Date { get; set; }
        string CampanyName { get; set; }
        int ShownId { get; set; }
        bool IsSentToTax { get; set; }
        bool IsConfirmedTax { get; set; }
    }
}
