// Stand-in for the OMEGA library: OMEGA.TaxCollection.InquerySatatus, written from the project's
// callers; the state of a sent invoice as an inquiry reports it.
namespace OMEGA.TaxCollection
{
    public enum InquerySatatus
    {
        InProgress,
        Success,
        Failed
    }
}
