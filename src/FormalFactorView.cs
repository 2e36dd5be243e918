/*
 * Flattens an invoice header for display, adding the customer's company name and number, the
 * company id and totals before and after tax to the header fields.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Linq.Mapping;
using System.Security.Cryptography.X509Certificates;

namespace Salary
{
    public class FormalFactorView : IFormalInvoiceHeader, INotifyPropertyChanged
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
        /// TotalAfterTax and BeforeTaxTotal are nullable longs, so code reading them must treat a
        /// missing total apart from zero.
        /// </summary>
        public Nullable<long> TotalAfterTax { get; set; }
        public int MasterComanyId { get; set; }
        public bool IsSentToTax { get; set; }
        public bool IsConfirmedTax { get; set; }
        public string CampanyName { get; set; }
        public int CustomerNo { get; set; }
        public Nullable<int> AgreementId { get; set; }
        public Nullable<long> BeforeTaxTotal { get; set; }
        /// <summary>
        /// No helper wraps this event here, so listeners attach to it directly.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
