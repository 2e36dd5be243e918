// Stand-in for the OMEGA library: OMEGA.TaxCollection.TaxInvoiceTypes, written from the project's
// callers. The values are stored as fkTypeId in tTaxInvoiceNumbers and FormalInvoiceSendToTax and
// are the tax office's invoice subjects: 1 main sale, 2 correction (amendment), 3 cancellation,
// 4 return from sale; the callers name each subject in two ways. AddFactor stores a new sale's tax
// number as Normal and a return's as Return, the cancel button stores the cancellation's number as
// Back, and the send window looks each up by the type it was opened with.
namespace OMEGA.TaxCollection
{
    public enum TaxInvoiceTypes
    {
        Normal = 1,
        SalesNormal = 1,
        AmendmentOfTaxable = 2,
        Correction = 2,
        Back = 3,
        AmendmentOfNotTaxable = 3,
        Return = 4,
        SellWithdrawal = 4
    }
}
