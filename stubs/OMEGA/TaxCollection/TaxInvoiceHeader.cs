// Stand-in for the OMEGA library: OMEGA.TaxCollection.TaxInvoiceHeader, written from the
// project's callers; the header of an invoice to send to the tax office (amounts in rials).
using System;
using System.Collections.Generic;

namespace OMEGA.TaxCollection
{
    public class TaxInvoiceHeader
    {
        public TaxInvoiceTypes InvoiceType { get; set; }

        public InvoicePatterns InvoicePattern { get; set; }

        public InvoicePaymentTypes PaymentType { get; set; }

        public string TaxId { get; set; }

        public string InternalInvoiceNumber { get; set; }

        /// <summary>
        /// TaxId of the invoice this one amends; null for an original invoice.
        /// </summary>
        public string ReferenceSerial { get; set; }

        public DateTime Date { get; set; }

        public string SellerEconomicCode { get; set; }

        public string BuyerEconomicCode { get; set; }

        public TaxBuyerType BuyerType { get; set; }

        public long AmountBeforeDiscount { get; set; }

        public long Discount { get; set; }

        public long AmountAfterDiscount { get; set; }

        public long VATAmount { get; set; }

        public long TotalAmount { get; set; }

        public string AgreementTaxId { get; set; }

        public List<TaxInvoiceBody> Body { get; set; }
    }
}
