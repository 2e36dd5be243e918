/*
 * A window for writing or editing a report entry on a letter, with file attachments kept in a
 * grid. The report lives in ViewModel and is saved through the database context the caller hands
 * in, so the caller owns that context and sees its changes. Attachment files move through
 * fileUploader. Upload stores the picked file under the attachment's existing name or a new GUID
 * name, while download and show stream the stored file to a chosen path or a temp file. Grid row
 * deletions are removed from the context but only persisted when OK saves.
 */
using FirstFloor.ModernUI.Windows.Controls;
using Salary.Classes;
using Salary.Models;
using Salary.ViewModels.Letters;
using User = Salary.Classes.User;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace Salary.Pages.Letters
{
    public partial class AddExplain
    {
        LettersDatabaseEntities db;
        /// <summary>
        /// True only when the constructor got no report, so OK adds the new entity to the context
        /// instead of just saving edits.
        /// </summary>
        bool IsAddingMode;

        public tReport Report => ViewModel.Report;

        public AddExplain(LettersDatabaseEntities database ,int letterId , Models.tReport report = null)
            {
                InitializeComponent();

            db = database;
            IsAddingMode = report == null;
            
            if (report == null)
            {
                // A new report is tied to the given letter and the current user and stamped with
                // the current local time; letterId is not used when a report is passed in.
                report = new Models.tReport()
                {
                    fkLetterId = letterId,
                    
                    fkUserId = User.CurrentUser.pkId,
                    
                    Date = DateTime.Now
                };
                
            }
            
            ViewModel.Report = report;

            txtText.Focus();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }

        private async void btnOK_Click_1(object sender, RoutedEventArgs e)
        {
            // If the grid cannot commit a pending edit, the click does nothing.
            if (attachmentGrid.CommitEdit())
            {
                // Only null or empty text is rejected; whitespace-only text passes.
                if (string.IsNullOrEmpty(ViewModel.Report.Text))
                {
                    Alert.Show("متن خالی است", "", this);
                    return;
                }

                ViewModel.Busy = true;

                if (IsAddingMode)
                {
                    db.tReport.Add(ViewModel.Report);
                }

                // On failure the window stays open with Busy cleared so the user can retry; on
                // success it closes.
                if (await DatabaseOperator.SaveDatabase(db))
                {
                    DialogResult = true;
                    Close();
                }

                ViewModel.Busy = false;
            }

        }

        /// <summary>
        /// Returns the uploader's success flag and shows its message when it fails; the caller owns
        /// and disposes the stream.
        /// </summary>
        async Task<bool> DownloadAttachmentAsync(Stream stream, string fileName)
        {
            var downloadResult = await fileUploader.StartDownload(new List<UploadDownloadArg>() { new UploadDownloadArg(stream, fileName) });

            if (!downloadResult.Item1)
            {
                Alert.Show(downloadResult.Item2, "دانلود فایل", this);
            }

            return downloadResult.Item1;
        }

        private void attachmentGrid_Deleting(object sender, GridViewDeletingEventArgs e)
        {
            if (ModernDialog.ShowMessage("آیا از حذف ردیف مطمئن هستید?", "پیوست‌ها", System.Windows.MessageBoxButton.YesNo) == System.Windows.MessageBoxResult.Yes)
            {
                // A failed removal is ignored so the rest of the selected rows are still removed;
                // nothing is saved until OK.
                foreach (var item in e.Items)
                {
                    try
                    {
                        db.tReportAttachment.Remove(item as tReportAttachment);
                    }
                    catch { }
                }
            }
            else
                e.Cancel = true;

        }

        private async void BtnUploadAttachment_Click(object sender, RoutedEventArgs e)
        {
            var attachment = (sender as Button).CommandParameter as tReportAttachment;

            string fileName;
            // When a file is already stored, the user must agree to replace it before the file
            // picker opens.
            if (!string.IsNullOrEmpty(attachment.FileName))
            {
                if (ModernDialog.ShowMessage("فایل موجود است؟ آیا می خواهید آن را جایگزین کنید؟", "انتخاب فایل", System.Windows.MessageBoxButton.YesNo) == System.Windows.MessageBoxResult.No)
                    return;

                fileName = attachment.FileName;
            }

            var dlg = new Microsoft.Win32.OpenFileDialog()
            {
                Filter = "All Files (*.*)|*.*",
                Title = "انتخاب فایل"
            };

            if (dlg.ShowDialog() == true)
            {
                // Reusing the existing name overwrites the stored file; otherwise a GUID name
                // keeps the picked file's extension, so report.pdf becomes <guid>.pdf.
                if (!string.IsNullOrEmpty(attachment.FileName))
                    fileName = attachment.FileName;
                else
                    fileName = $"{Guid.NewGuid()}{Path.GetExtension(dlg.FileName)}";

                try
                {
                    using (var fileStream = dlg.OpenFile())
                    {
                        var downloadArgs = new List<UploadDownloadArg>() { new UploadDownloadArg(fileStream, fileName) };
                        var uploadResult = await fileUploader.StartUpload(downloadArgs);

                        if (!uploadResult.Item1)
                        {
                            Alert.Show(uploadResult.Item2, "آپلود فایل", this);
                            return;
                        }

                        // The name is set only after a successful upload, and CommitEdit pushes it
                        // into the grid row.
                        attachment.FileName = fileName;
                        attachmentGrid.CommitEdit();
                    }
                }
                catch (Exception ex)
                {
                    Alert.Show(ex.Message, "انتخاب فایل", this);
                }
            }
        }

        private async void BtnDownloadAttachment_Click(object sender, RoutedEventArgs e)
        {
            var attachment = (sender as Button).CommandParameter as tReportAttachment;

            var ext = Path.GetExtension(attachment.FileName);

            var dlg = new Microsoft.Win32.SaveFileDialog()
            {
                Filter = $"*{ext}|*{ext}",
                Title = "انتخاب فایل"
            };

            if (dlg.ShowDialog() == true)
            {
                try
                {
                    bool res = true;
                    using (var fileStream = dlg.OpenFile())
                    {
                        res = await DownloadAttachmentAsync(fileStream, attachment.FileName);
                    }

                    // A failed download deletes the partly written target file, after its stream
                    // has been closed.
                    if (!res)
                        File.Delete(dlg.FileName);
                }
                catch (Exception ex)
                {
                    Alert.Show(ex.Message, "دانلود فایل", this);
                }
            }
        }

        private async void BtnShowAttachment_Click(object sender, RoutedEventArgs e)
        {
            var attachment = (sender as Button).CommandParameter as tReportAttachment;

            // The temp path gets the attachment's extension so the shell can choose an application
            // for it when Process.Start opens it.
            var tempFileName = Path.ChangeExtension(Path.GetTempFileName(), Path.GetExtension(attachment.FileName));
            try
            {
                bool res = true;
                using (var fileStream = File.Create(tempFileName))
                {
                    res = await DownloadAttachmentAsync(fileStream, attachment.FileName);
                }

                if (res)
                    System.Diagnostics.Process.Start(tempFileName);
            }
            catch (Exception ex)
            {
                Alert.Show(ex.Message, "دانلود فایل", this);
            }
        }
    }
}
