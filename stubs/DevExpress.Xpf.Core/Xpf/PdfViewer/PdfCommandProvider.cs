// Stand-in for DevExpress WPF: PdfCommandProvider, written from the project's callers; the
// commands and ribbon edits of a PdfViewerControl. Its Save As asks for a file name and copies the
// viewer's document stream there; a subclass may replace that command.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace DevExpress.Xpf.PdfViewer
{
    public class PdfCommandProvider : INotifyPropertyChanged
    {
        private ICommand saveAsCommandInternal;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The viewer this provider was given to, or null before that.
        /// </summary>
        public Control DocumentViewer { get; internal set; }

        /// <summary>
        /// InsertAction and RemoveAction items, applied to the viewer's ribbon in order.
        /// </summary>
        public ObservableCollection<FrameworkContentElement> RibbonActions { get; } = new ObservableCollection<FrameworkContentElement>();

        /// <summary>
        /// The command behind the viewer's SaveAsCommand.
        /// </summary>
        protected virtual ICommand SaveAsCommandInternal
        {
            get { return saveAsCommandInternal ?? (saveAsCommandInternal = new ViewerCommand(SaveAs)); }
        }

        internal ICommand ViewerSaveAsCommand
        {
            get { return SaveAsCommandInternal; }
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private void SaveAs(object parameter)
        {
            var stream = (DocumentViewer as PdfViewerControl)?.DocumentSource as Stream;
            if (stream == null)
            {
                return;
            }
            var dialog = new Microsoft.Win32.SaveFileDialog { Filter = "PDF (*.pdf)|*.pdf", DefaultExt = ".pdf" };
            if (dialog.ShowDialog() != true)
            {
                return;
            }
            try
            {
                using (Stream file = dialog.OpenFile())
                {
                    stream.Position = 0;
                    stream.CopyTo(file);
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
        }
    }
}
