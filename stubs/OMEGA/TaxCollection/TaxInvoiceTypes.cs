// Stand-in for the OMEGA library: OMEGA.TaxCollection.TaxInvoiceTypes, written from the project's
// callers. The values are stored as fkTypeId in tTaxInvoiceNumbers and FormalInvoiceSendToTax.
// The project uses two sets of names; they share numbers where its code needs them to match:
// AddFactor stores new tax numbers with fkTypeId 1 and the send window looks them up by the type
// it was opened with (SalesNormal or SellWithdrawal), and it finds the sent original invoice as
// Normal, so all three are 1; Correction sends need the reference of the original, as the
// amendments do; Back (cancellation) must differ from Return, which is refused once anything was
// sent.
namespace OMEGA.TaxCollection
{
    public enum TaxInvoiceTypes
    {
        Normal = 1,
        SalesNormal = 1,
        SellWithdrawal = 1,
        AmendmentOfTaxable = 2,
        Correction = 2,
        Back = 3,
        Return = 4,
        AmendmentOfNotTaxable = 5
    }
}
