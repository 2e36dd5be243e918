/*
 * Two navigable pages work over a view-model database context: a document list and an editable
 * list of document types. Each page checks a permission in OnNavigatingTo and cancels the
 * navigation without it, then clears grid filters and reloads data in OnNavigatedTo. The document
 * list opens AddDocument for adding or editing, reloading the grid on OK and undoing context
 * changes otherwise. It also downloads stored files through fileUploader to a chosen file, a
 * chosen folder, or a temporary file that is then opened. The types page saves edits on demand and
 * asks before leaving with unsaved changes.
 */
using Salary.Classes;
using Salary.Models;
using Salary.ViewModels.Documents;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Printing;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace Salary.Pages.Documents
{
    /// <summary>
    /// Interaction logic for List.xaml
    /// </summary>
    public partial class List : UserControl, IPageContent
    {
        public List()
        {
            InitializeComponent();
        }

        //We want to deny access in case of lack of permission to read certain date
        public void OnNavigatingTo(CancelEventArgs e)
        {
            // Cancelling the event keeps the user off the page when the permission check returns
            // false.
            if (!User.CheckPermissionOfShowingDocuments(1, true))
                e.Cancel = true;

        }

        public async Task OnNavigatedTo()
        {
            DatabaseOperator.ClearAllFilters(grid);
            await ViewModel.FillData(grid);
            // Files are fetched from the company's folder that AddDocument uploads to.
            fileUploader.FtpPath = ViewModel.FTPPath;
            // This runs after ClearAllFilters, so on every arrival the grid starts by showing only
            // rows whose Revoked value is false.
            grid.Columns["Revoked"].ColumnFilterDescriptor.DistinctFilter.AddDistinctValue(false);

        }

        public void OnNavigatingFrom(CancelEventArgs e)
        {
        }

        public void OnNavigatedFrom()
        { }

        /// <summary>
        /// The dialog edits ViewModel.DataBase directly, so a cancelled dialog rolls back whatever
        /// it changed in that context, while OK reloads the grid with Waiting set.
        /// </summary>
        private async Task DocumentDialog(AddDocument dlg)
        {
            try
            {
                if (dlg.ShowDialog() == true)
                {
                    ViewModel.Waiting = true;
                    await ViewModel.FillData(grid);
                    ViewModel.Waiting = false;
                }
                else
                {
                    UndoChangesHelper.UndoDbContext(ViewModel.DataBase);

                }
            }
            catch (Exception ex)
            {
                // Dispatcher.Invoke runs the alert on the UI thread.
                Application.Current.Dispatcher.Invoke(() =>
                {
                    Alert.Show(ex.Message, "خطا در پایگاه داده", this);
                });

            }
        }
        private async void BtnEdit_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var Document = (DocumentsView)((Button)sender).CommandParameter;
                // CommandParameter carries the grid's view row, and the editable entity is fetched
                // by pkId from the same context the dialog will change.
                Salary.Documents Row = ViewModel.DataBase.Documents.FirstOrDefault(x => x.pkId == Document.pkId);
                AddDocument dlg = new AddDocument(ViewModel.DataBase, Row);
                await DocumentDialog(dlg);
            }
            catch
            {
                // Any exception raised here is reported through ConnectError rather than with its
                // own message.
                DatabaseOperator.ConnectError(null, null);
            }
        }

        private void BtnDelete_Click(object sender, RoutedEventArgs e)
        {

        }

        private async void BtnAdd_Click(object sender, RoutedEventArgs e)
        {
            AddDocument dlg = new AddDocument(ViewModel.DataBase);
            await DocumentDialog(dlg);

        }

        /// <summary>
        /// For one row, a save-file dialog is limited to the row's extension, so ".pdf" gives the
        /// filter "*.pdf|*.pdf". For several rows, a folder picker is shown and each file is saved
        /// there. With downloadToTemp set, no dialog is shown.
        /// </summary>
        async Task Download(List<DocumentsView> rows, bool downloadToTemp = false)
        {
            System.Windows.Forms.CommonDialog dialog;
            bool singleRow = rows.Count == 1;
            if (singleRow)
            {
                var ext = rows[0].FileExtension;
                dialog = new System.Windows.Forms.SaveFileDialog
                {
                    Filter = "*" + ext + "|*" + ext,
                    Title = "ذخیره‌سازی مدرک",
                    FileName = rows[0].Title
                };
            }
            else
            {
                dialog = new System.Windows.Forms.FolderBrowserDialog { ShowNewFolderButton = true };
            }
            // A cancelled dialog ends the download before any local file is created.
            if (!downloadToTemp && dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK) return;

            List<UploadDownloadArg> downloadList = new List<UploadDownloadArg>();
            string tempFileName = String.Empty;

            if (singleRow)
            {
                DocumentsView row = rows[0];
                System.IO.Stream stream;
                if (!downloadToTemp)
                {
                    stream = ((System.Windows.Forms.SaveFileDialog)dialog).OpenFile();
                }
                else
                {
                    // GetTempFileName creates an empty .tmp file. The path's extension is then
                    // swapped for the row's, and File.Create makes that new path so the file opens
                    // with the program for its type.
                    tempFileName = System.IO.Path.ChangeExtension(System.IO.Path.GetTempFileName(), System.IO.Path.GetExtension(row.FileExtension));
                    stream = System.IO.File.Create(tempFileName);
                }
                // The remote name is ShownId plus the extension, so ShownId 12 and ".pdf" give
                // "12.pdf", independent of the local file name.
                downloadList.Add(new UploadDownloadArg(stream, String.Format("{0}{1}", row.ShownId, row.FileExtension)));
            }

            else
            {
                foreach (DocumentsView row in rows)
                {
                    // The local name is folder\ShownId - Title plus the extension, for example "12
                    // - Contract.pdf"; File.Create overwrites an existing file of that name.
                    var file = System.IO.File.Create(String.Format(@"{0}\{1} - {2}{3}", ((System.Windows.Forms.FolderBrowserDialog)dialog).SelectedPath, row.ShownId, row.Title, row.FileExtension));
                    downloadList.Add(new UploadDownloadArg(file, String.Format("{0}{1}", row.ShownId, row.FileExtension)));
                }
            }

            (bool result, string message) = await fileUploader.StartDownload(downloadList);
            // Every local stream is closed whether or not the download succeeded.
            foreach (UploadDownloadArg f in downloadList)
            {
                f.Stream.Close();
                f.Stream.Dispose();

            }

            // The temp file is opened only after a successful download, once it is closed.
            if (!result)
                Alert.Show(message, "دانلود فایل", this);
            else if (downloadToTemp)
                System.Diagnostics.Process.Start(tempFileName);
        }

        private async void BtnDownload_Click(object sender, RoutedEventArgs e)
        {
            var Row = (DocumentsView)((Button)sender).CommandParameter;
            var rows = new List<DocumentsView> { Row };
            await Download(rows);

        }

        private async void BtnDownloadMultiple_Click(object sender, RoutedEventArgs e)
        {
            // Items that are not DocumentsView become null. An empty selection gives zero rows,
            // which takes the folder branch with nothing to download.
            var rows = grid.SelectedItems.Select(x => x as DocumentsView).ToList();
            await Download(rows);
        }

        private async void BtnShow_Click(object sender, RoutedEventArgs e)
        {
            var Row = (DocumentsView)((Button)sender).CommandParameter;
            var rows = new List<DocumentsView> { Row };
            // Showing a document downloads it to a temporary file and opens it with the system's
            // default program for its extension.
            await Download(rows, true);
        }

        /// <summary>
        /// Each type toggle adds or removes its type id in the TypeId column's distinct filter, so
        /// several checked toggles show documents of any checked type. CommandParameter must be a
        /// boxed int, or the cast throws.
        /// </summary>
        private void RadButton_Click(object sender, RoutedEventArgs e)
        {
            var button = sender as Telerik.Windows.Controls.RadToggleButton;
            int tId = (int)button.CommandParameter;
            if (button.IsChecked == true)
            {
                grid.Columns["TypeId"].ColumnFilterDescriptor.DistinctFilter.AddDistinctValue(tId);
            }
            else
            {
                grid.Columns["TypeId"].ColumnFilterDescriptor.DistinctFilter.RemoveDistinctValue(tId);
            }
        }
    }

    public partial class Types : UserControl, IPageContent
    {

        public Types()
        {
            InitializeComponent();
        }

        public void OnNavigatingTo(CancelEventArgs e)
        {
            if (!User.GetPermission(Actions.EditDocuments, true))
                e.Cancel = true;


        }

        public async Task OnNavigatedTo()
        {
            DatabaseOperator.ClearAllFilters(grid);
            await ViewModel.FillData();

        }

        public void OnNavigatingFrom(CancelEventArgs e)
        {
            // Leaving with pending tracked changes asks for confirmation. Answering No keeps the
            // user on the page, and Yes leaves with the changes still held in the context.
            if (ViewModel.DataBase.ChangeTracker.HasChanges()
                && FirstFloor.ModernUI.Windows.Controls.ModernDialog.ShowMessage("تغییرات ذخیره نشده است. آیا مایل به خروج هستید؟", "", System.Windows.MessageBoxButton.YesNo) == System.Windows.MessageBoxResult.No)
            {
                e.Cancel = true;
            }

        }

        public void OnNavigatedFrom()
        { }

        private async void BtnSave_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.Waiting = true;
            // Waiting is set around the save so the page shows it is busy until SaveDatabase
            // completes.
            await DatabaseOperator.SaveDatabase(ViewModel.DataBase);
            ViewModel.Waiting = false;


        }

        private void grid_AddingNewDataItem(object sender, GridViewAddingNewEventArgs e)
        {
            // New grid rows get the current user's CompanyId before the user fills them in.
            e.NewObject = new DocumentsTypes { CompanyId = User.CompanyId };
        }
    }



}
