// Stand-in for the OMEGA library: OMEGA.TaxCollection.TaxInvoiceBody, written from the project's
// callers; one line of an invoice to send to the tax office.
namespace OMEGA.TaxCollection
{
    public class TaxInvoiceBody
    {
        public string GoodTaxId { get; set; }

        public string GoodTaxDescription { get; set; }

        public string UnitOfMeasurement { get; set; }

        public decimal UnitAmount { get; set; }

        public decimal Fee { get; set; }

        public long AmountBeforeDiscount { get; set; }

        public long Discount { get; set; }

        public long AmountAfterDiscount { get; set; }

        /// <summary>
        /// Percent, e.g. 9 for 9%.
        /// </summary>
        public decimal VATRate { get; set; }

        public long VATAmount { get; set; }

        public long TotalAmount { get; set; }
    }
}
