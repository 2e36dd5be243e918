// Stand-in for the OMEGA library: OMEGA.PdfSigner.SignResult, written from the project's callers;
// the outcomes DigitalSign.xaml.cs and Letters.xaml.cs test for.
namespace OMEGA.PdfSigner
{
    public enum SignResult
    {
        Success,
        NotFound,
        Expired
    }
}
