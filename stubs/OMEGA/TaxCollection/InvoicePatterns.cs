// Stand-in for the OMEGA library: OMEGA.TaxCollection.InvoicePatterns, written from the project's
// callers; cast from FormalFactorHeaders.InvoicePattern (an id of tInvoicePattern). New invoices
// default to pattern 1, which needs no agreement, so Agreement is another id: 4, the tax office's
// number for the contracting pattern.
namespace OMEGA.TaxCollection
{
    public enum InvoicePatterns
    {
        Agreement = 4
    }
}
