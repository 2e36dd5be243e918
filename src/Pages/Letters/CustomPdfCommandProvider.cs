/*
 * PDF viewer command provider whose save-as command writes the letter currently shown to a file
 * the user picks, suggesting the letter number as the file name. Failures while opening or writing
 * that file are shown as an alert owned by Owner.
 */
using DevExpress.Xpf.PdfViewer;
using Salary.Classes;
using System;
using System.Windows.Controls;
using System.Windows.Input;

namespace Salary.Pages.Letters
{
    public class CustomPdfCommandProvider : PdfCommandProvider
    {
        private string letterNo = null;
        private ContentControl owner = null;
        public string LetterNo
        {
            get { return letterNo; }
            set
            {
                // Ordinal comparison; assigning an equal value raises no change notification.
                if (String.Equals(letterNo, value, StringComparison.Ordinal))
                    return;
                letterNo = value;
                RaisePropertyChanged("LetterNo");
            }
        }
        public ContentControl Owner
        {
            get { return owner; }
            set
            {
                if (Object.Equals(owner, value))
                    return;
                owner = value;
                RaisePropertyChanged("Owner");
            }
        }
        public PdfViewerControl Control
        {
            get { return DocumentViewer as PdfViewerControl; }
        }
        ICommand saveAsCommandInternal;
        protected override ICommand SaveAsCommandInternal
        {
            get
            {
                // The command is created on first access and cached, so the viewer keeps getting
                // the same instance.
                return saveAsCommandInternal ?? (saveAsCommandInternal = new Telerik.Windows.Controls.DelegateCommand(SaveAs));
            }
        }

        private async void SaveAs(object a)
        {
            var stream = Control.DocumentSource as System.IO.Stream;
            Microsoft.Win32.SaveFileDialog saveFileDialog = new Microsoft.Win32.SaveFileDialog()
            {
                Title = "ذخیره نامه",
                Filter = "Pdf Files (*.pdf)|*.pdf",
                FileName = LetterNo + ".pdf"
            };

            if (saveFileDialog.ShowDialog() == true)
            {
                try
                {
                    using (var fs = saveFileDialog.OpenFile())
                    {
                        // The stream is rewound before copying, so the whole document is written
                        // even if its position was moved earlier.
                        stream.Position = 0;
                        await stream.CopyToAsync(fs);
                    }
                }
                catch (Exception e)
                {
                    Alert.Show(e.Message, "", Owner);
                }
            }
        }
    }
}
