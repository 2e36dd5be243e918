/*
 * Holds one cancelled formal invoice header as a flat row with plain auto-properties. Next to the
 * header's own fields it carries the customer's number and company name, so a list can show it
 * directly, and through IFormalInvoiceHeader it can be used wherever header rows are handled.
 */
using System;
using System.ComponentModel;

namespace Salary
{
    /// <summary>
    /// Summary row of a cancelled invoice header, the same shape as FormalFactorView.
    /// </summary>
    public class FormalFactorViewCanceled : IFormalInvoiceHeader, INotifyPropertyChanged
    {
        public int Id { get; set; }
        public int fkCustomerId { get; set; }
        public System.DateTime Date { get; set; }
        public double taxCoef { get; set; }
        public double AvarezCoef { get; set; }
        public string Explain { get; set; }
        public int ShownId { get; set; }
        public bool IsReturnInvoice { get; set; }
        /// <summary>
        /// Null when the header has no total after tax; BeforeTaxTotal is nullable in the same way.
        /// </summary>
        public Nullable<long> TotalAfterTax { get; set; }
        public int MasterComanyId { get; set; }
        public bool IsSentToTax { get; set; }
        public bool IsConfirmedTax { get; set; }
        public string CampanyName { get; set; }
        public int CustomerNo { get; set; }
        public Nullable<int> AgreementId { get; set; }
        public Nullable<long> BeforeTaxTotal { get; set; }
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
