// Stand-in for the OMEGA library: OMEGA.TaxCollection.InvoicePaymentTypes, written from the
// project's callers; only cast from FormalFactorHeaders.PaymentType (an id of
// tInvoicePaymentType), no named value is used.
namespace OMEGA.TaxCollection
{
    public enum InvoicePaymentTypes
    {
    }
}
