// Stand-in for DevExpress WPF: DocumentFormat, written from the project's callers; the file format
// of a rich-text document's bytes. The code uses only OpenXml (.docx).
namespace DevExpress.XtraRichEdit
{
    public enum DocumentFormat
    {
        OpenXml
    }
}
