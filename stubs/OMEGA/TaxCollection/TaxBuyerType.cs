// Stand-in for the OMEGA library: OMEGA.TaxCollection.TaxBuyerType, written from the project's
// callers; whether the buyer is a natural (private) or a legal person.
namespace OMEGA.TaxCollection
{
    public enum TaxBuyerType
    {
        Private = 1,
        Legal = 2
    }
}
