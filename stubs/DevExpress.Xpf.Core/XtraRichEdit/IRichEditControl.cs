// Stand-in for DevExpress WPF: IRichEditControl, written from the project's callers; the editor as
// its commands see it (RichEditCommand.DocumentServer): the document's bytes and whether it has
// unsaved changes.
namespace DevExpress.XtraRichEdit
{
    public interface IRichEditControl
    {
        bool Modified { get; set; }

        void LoadDocument(byte[] buffer, DocumentFormat format);

        byte[] SaveDocument(DocumentFormat format);
    }
}
