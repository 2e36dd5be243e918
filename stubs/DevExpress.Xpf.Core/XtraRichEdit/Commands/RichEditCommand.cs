// Stand-in for DevExpress WPF: RichEditCommand, written from the project's callers; an editor
// command acting on the editor's document. RichEditControl runs it (Ctrl+S runs FileSave, Ctrl+N
// FileNew) through ExecuteCore.
namespace DevExpress.XtraRichEdit.Commands
{
    public abstract class RichEditCommand
    {
        protected RichEditCommand(IRichEditControl control)
        {
            DocumentServer = control;
        }

        /// <summary>
        /// The editor the command acts on.
        /// </summary>
        protected IRichEditControl DocumentServer { get; }

        protected abstract void ExecuteCore();

        internal void Run()
        {
            ExecuteCore();
        }
    }
}
