// Stand-in for DevExpress WPF: RichEditCommandId, written from the project's callers; the editor
// commands a command factory can be asked for.
namespace DevExpress.XtraRichEdit.Commands
{
    public enum RichEditCommandId
    {
        FileSave,
        FileNew
    }
}
