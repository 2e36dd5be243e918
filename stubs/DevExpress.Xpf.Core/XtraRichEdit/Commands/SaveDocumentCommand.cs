// Stand-in for DevExpress WPF: SaveDocumentCommand, written from the project's callers; asks for a
// .docx file name, writes the document's bytes there and clears Modified.
using System;
using System.IO;
using System.Windows;

namespace DevExpress.XtraRichEdit.Commands
{
    public class SaveDocumentCommand : RichEditCommand
    {
        public SaveDocumentCommand(IRichEditControl control) : base(control)
        {
        }

        protected override void ExecuteCore()
        {
            var dialog = new Microsoft.Win32.SaveFileDialog { Filter = "Word Document (*.docx)|*.docx", DefaultExt = ".docx" };
            if (dialog.ShowDialog() != true)
            {
                return;
            }
            try
            {
                File.WriteAllBytes(dialog.FileName, DocumentServer.SaveDocument(DocumentFormat.OpenXml));
                DocumentServer.Modified = false;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
        }
    }
}
