/*
 * Holds one invoice header: its tax coefficients, status flags, keys to the customer and optional
 * agreement, and the collections of line items, send-to-tax records and tax invoice numbers that
 * belong to it. Callers attach or detach change listeners through AddPropertyChangedInstance
 * rather than touching the event directly.
 */
using PropertyChanged;
using Salary.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace Salary
{
    public class FormalFactorHeaders : INotifyPropertyChanged
    {
        /// <summary>
        /// Starts all three collections as empty HashSet instances, so children can be added to a
        /// new header at once without a null check.
        /// </summary>
        public FormalFactorHeaders()
        {
            this.FormalFactors = new HashSet<FormalFactors>();
            this.FormalInvoiceSendToTax = new HashSet<FormalInvoiceSendToTax>();
            this.tTaxInvoiceNumbers = new HashSet<tTaxInvoiceNumbers>();
        }

        public int Id { get; set; }
        public int fkCustomerId { get; set; }
        public System.DateTime Date { get; set; }
        public double taxCoef { get; set; }
        public double AvarezCoef { get; set; }
        public string Explain { get; set; }
        public int ShownId { get; set; }
        public bool IsCanceled { get; set; }
        public bool IsReturnInvoice { get; set; }
        public bool IsSentToTax { get; set; }
        public bool IsConfirmedTax { get; set; }
        public int InvoicePattern { get; set; }
        public int PaymentType { get; set; }
        /// <summary>
        /// Null means the header is tied to no agreement.
        /// </summary>
        public Nullable<int> AgreementId { get; set; }
        public byte[] RowVersion { get; set; }

        public  virtual customers customers { get; set; }
        public  virtual ICollection<FormalFactors> FormalFactors { get; set; }
        public  virtual ICollection<FormalInvoiceSendToTax> FormalInvoiceSendToTax { get; set; }
        public  virtual tInvoicePattern tInvoicePattern { get; set; }
        public  virtual tInvoicePaymentType tInvoicePaymentType { get; set; }
        public  virtual ICollection<tTaxInvoiceNumbers> tTaxInvoiceNumbers { get; set; }


        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Subscribes func when isAdd is true and unsubscribes it otherwise; as with any C# event,
        /// removing a handler that was never added leaves the event unchanged.
        /// </summary>
        public void AddPropertyChangedInstance(PropertyChangedEventHandler func, bool isAdd)
        {
            if (isAdd)
            {
                this.PropertyChanged += func;
            }
            else
            {
                this.PropertyChanged -= func;

            }
        }

    }
}
