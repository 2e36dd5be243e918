// Stand-in for DevExpress WPF: IRichEditCommandFactoryService, written from the project's callers;
// the editor service that makes the command for a command id (null when there is none).
using DevExpress.XtraRichEdit.Commands;

namespace DevExpress.XtraRichEdit.Services
{
    public interface IRichEditCommandFactoryService
    {
        RichEditCommand CreateCommand(RichEditCommandId id);
    }
}
