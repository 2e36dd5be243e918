/*
 * Drives a salary page that lists monthly insurance and tax lists, their per-agreement breakdowns,
 * agreements and principals, and acts on their rows through button handlers. Most handlers read
 * the clicked row from the button's CommandParameter and work through the shared ViewModel, using
 * its Database context, its Busy flag and its Load methods. Afterwards they reload the affected
 * grid. Opening the page first checks a permission and then loads the main insurance data, while
 * the other tabs load on their first visit, tracked by the is*Filled flags. Files move both ways:
 * DBF files and a comma-separated tax text file are written to a chosen folder, and PDFs are
 * uploaded to or downloaded from fileUploader, with their stored name kept in tInsuranceFiles.
 */
using FirstFloor.ModernUI.Windows.Controls;
using Microsoft.Win32;
using Salary.Reports;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Entity;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using VM = Salary.ViewModels.Salaries.InsuranceListViewModel;

namespace Salary.Pages.SalaryPages
{
    /// <summary>
    /// Interaction logic for InsuranceList.xaml
    /// </summary>
    public partial class InsuranceList : UserControl, IPageContent
    {
        /// <summary>
        /// Each flag records that its tab's data has been loaded once, so the tab handler skips the
        /// load on later visits. A flag is set only after the load's await returns, and nothing
        /// shown here resets it, so the tab's own Load button is the way to refresh.
        /// </summary>
        bool isAgreementFilled = false;
        bool isPricipalsFilled = false;
        bool isTaxFilled = false;
        bool isInsuranceDetialFilled = false;
        bool isTaxDetailFilled = false;

        public InsuranceList()
        {
            this.InitializeComponent();

            // The cast to double makes the computed column divide in double arithmetic: a
            // PaidInsurace of 300 over an AgreementPrice of 1000 gives 0.3.
            agreementExpCol.Expression = (System.Linq.Expressions.Expression<Func<vInsuraceAgreementTotal, double>>)(x => (double)x.PaidInsurace / x.AgreementPrice);
        }

        public void OnNavigatingTo(CancelEventArgs e)
        {
            // Setting e.Cancel refuses navigation into the page when the ShowSalary permission
            // check returns false.
            if (!Classes.User.GetPermission(Classes.Actions.ShowSalary, true))
            {
                e.Cancel = true;

                return;
            }
        }

        public async Task OnNavigatedTo()
        {
            // Loads only the main insurance grid; the other tabs wait until they are first
            // selected.
            await ViewModel.LoadData();
        }

        public void OnNavigatingFrom(CancelEventArgs e) { }

        public void OnNavigatedFrom() { }



        /// <summary>
        /// The add dialog opens with no year or month. Only a true dialog result triggers a reload,
        /// and any exception from the dialog or the reload is caught and dropped without a message.
        /// </summary>
        private async void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            var dlg = new AddInsurance();
            try
            {
                if (dlg.ShowDialog().GetValueOrDefault())
                {
                    await ViewModel.LoadData();
                }
            }
            catch
            {
            }
        }

        private async void BtnEdit_Click(object sender, RoutedEventArgs e)
        {
            var x = (sender as Button).CommandParameter as vInsuranceTotal;
            // The row's Year and Month are passed so the dialog opens on that existing list; a
            // true result reloads the main data.
            var dlg = new AddInsurance(x.Year, x.Month);
            if (dlg.ShowDialog().GetValueOrDefault())
            {
                await ViewModel.LoadData();
            }
        }

        async private void BtnDelete_Click(object sender, RoutedEventArgs e)
        {
            // Only a No answer stops the delete here.
            if (ModernDialog.ShowMessage("آیا از حذف لیست بیمه مطمئن هستید?", "لیست بیمه", MessageBoxButton.YesNo) == MessageBoxResult.No)
            {
                return;
            }

            var row = (sender as Button).CommandParameter as vInsuranceTotal;

            ViewModel.Busy = true;

            try
            {
                // The insurance list cannot be removed while a tax list exists for the same year,
                // month and company, so the user is told and nothing is deleted.
                var hasTax = await ViewModel.Database.vTaxTotal.AnyAsync(x => x.Year == row.Year && x.Month == row.Month && x.CompanyId == row.CompanyId);
                if (hasTax)
                {
                    Classes.Alert.Show("برای این ماه لیست مالیاتی موجود است. قبل از حذف لیست بیمه باید لیست مالیاتی را حذف کنید", "", this);
                    // Busy is cleared before returning, and the finally block clears it again,
                    // which has no further effect.
                    ViewModel.Busy = false;
                    return;
                }

                // Insurance rows carry only a PersonId, so the ids of every person in the
                // signed-in user's company are fetched first and used as an IN filter. This uses
                // Classes.User.CompanyId, while the tax check above uses the row's CompanyId.
                var personsId = await ViewModel.Database.tbl_Persons
                .Where(x => x.CompanyId == Classes.User.CompanyId)
                .Select(x => x.pkID)
                .ToListAsync();

                // Enumerating this query inside RemoveRange loads the matching rows into the
                // context and marks them deleted; nothing leaves the database until SaveDatabase
                // runs.
                var deleted = ViewModel.Database.tInsurance.Where(x => x.Year == row.Year && x.Month == row.Month && personsId.Contains(x.PersonId)).AsEnumerable();

                ViewModel.Database.tInsurance.RemoveRange(deleted);

                // The file records for the same month and company are removed in the same save as
                // the insurance rows.
                var files = ViewModel.Database.tInsuranceFiles
                .Where(x => x.Year == row.Year && x.Month == row.Month && x.CompanyId == Classes.User.CompanyId).AsEnumerable();
                ViewModel.Database.tInsuranceFiles.RemoveRange(files);

                // The grid is reloaded only when the save reports success. Any exception,
                // including those from the queries above, is shown as a connection error.
                if (await Classes.DatabaseOperator.SaveDatabase(ViewModel.Database))
                {
                    await ViewModel.LoadData();
                }
            }
            catch
            {
                Classes.DatabaseOperator.ConnectError();
            }
            finally
            {
                ViewModel.Busy = false;
            }
        }

        private void BtnUploadWorkFile_Click(object sender, RoutedEventArgs e) { }

        private void BtnUploadWorkersFiles_Click(object sender, RoutedEventArgs e) { }

        async private void BtnGetFiles_Click(object sender, RoutedEventArgs e)
        {
            // Works on a sub-grid row, which is one agreement within a month, not on a main-grid
            // row.
            var row = (sender as Button).CommandParameter as vSubInsuranceTotal;

            try
            {
                // The grid is marked busy before the folder dialog opens, and the finally block
                // clears it on every exit path.
                grid.IsBusy = true;

                using (var dialog = new System.Windows.Forms.FolderBrowserDialog())
                {
                    if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        // Both queries select by year, month and agreement. The workers query gets
                        // every person row, while the work query expects at most one summary row;
                        // SingleOrDefaultAsync throws if there are more, and the catch below shows
                        // that exception's message.
                        var workers = await ViewModel.Database.vSubInsurance.Where(x => x.Year == row.Year && x.Month == row.Month && x.AgreementId == row.AgreementId).ToListAsync();

                        var work = await ViewModel.Database.vSubInsuranceTotal.Where(x => x.Year == row.Year && x.Month == row.Month && x.AgreementId == row.AgreementId).SingleOrDefaultAsync();

                        // GetTempFileName yields a unique name, and swapping the extension to dbf
                        // gives a new path. Deleting that path first lets FileMode.CreateNew
                        // succeed even if a file of that name already exists.
                        var workerName = System.IO.Path.GetTempFileName();
                        var workName = System.IO.Path.GetTempFileName();

                        workerName = System.IO.Path.ChangeExtension(workerName, "dbf");
                        workName = System.IO.Path.ChangeExtension(workName, "dbf");

                        File.Delete(workerName);
                        File.Delete(workName);

                        using (var wStream = new FileStream(workerName, FileMode.CreateNew))
                        {
                            // The embedded resource bytes become the starting content of each file
                            // before rows are inserted into it.
                            await wStream.WriteAsync(Properties.Resources.DSKWOR, 0, Properties.Resources.DSKWOR.Length);
                        }
                        using (var wStream = new FileStream(workName, FileMode.CreateNew))
                        {
                            await wStream.WriteAsync(Properties.Resources.DSKKAR, 0, Properties.Resources.DSKKAR.Length);
                        }

                        // Workers are inserted first. A failure shows the returned message and
                        // stops before the work file is filled or anything is copied.
                        var (result, message) = await Classes.Insurance.DBF.InsertWorkers(workerName, workers);

                        if (!result)
                        {
                            Classes.Alert.Show("خطا در ارسال اطلاعات " + message, "", this);
                            grid.IsBusy = false;
                            return;
                        }

                        // InsertWork returns only a flag, so its failure gets a fixed message.
                        result = await Classes.Insurance.DBF.InsertWork(workName, work);
                        if (!result)
                        {
                            Classes.Alert.Show("فایل کارگاه با خطا مواجه شد", "", this);
                            grid.IsBusy = false;
                            return;
                        }

                        // The target is deleted before copying because File.Copy without overwrite
                        // throws when the target exists, while File.Delete does not throw when the
                        // file is absent.
                        var filePath = MakeInsuranceListFileName(dialog.SelectedPath + "\\Workers", work);

                        File.Delete(filePath);
                        File.Copy(workerName, filePath);

                        filePath = MakeInsuranceListFileName(dialog.SelectedPath + "\\Work", work);

                        File.Delete(filePath);
                        File.Copy(workName, filePath);

                        Classes.Alert.Show("با موفقیت ایجاد شد", "فایل لیست بیمه", this);
                    }
                }
            }
            catch (Exception ex)
            {
                Classes.Alert.Show(ex.Message, "", this);
            }
            finally
            {
                grid.IsBusy = false;
            }
        }

        /// <summary>
        /// Builds "&lt;mainPath&gt;-&lt;Year&gt;-&lt;Month&gt;[-&lt;AgreementRow&gt;].dbf" with an
        /// unpadded month. For example, Month 5 with AgreementRow "3" ends in "-5-3.dbf". A null,
        /// empty or "0" AgreementRow drops the last part, so the name ends in "-5.dbf".
        /// </summary>
        private string MakeInsuranceListFileName(string mainPath, vSubInsuranceTotal work)
        {
            var filePath = $"{mainPath}-{work.Year}-{work.Month}" +
               (string.IsNullOrEmpty(work.AgreementRow) || work.AgreementRow == "0" ? "" : "-" + work.AgreementRow) +
               ".dbf";

            return filePath;
        }

        private void BtnPrint_Click(object sender, RoutedEventArgs e)
        {
            // Report parameters come from the sub-grid row, except CompanyInsuranceNo, which is
            // taken from the current company.
            var row = (sender as Button).CommandParameter as vSubInsuranceTotal;

            var report = new Insurace();
            report.ReportParameters["Year"].Value = row.Year;
            report.ReportParameters["Month"].Value = row.Month;
            report.ReportParameters["CompanyId"].Value = row.CompanyId;
            report.ReportParameters["CompanyInsuranceNo"].Value = Classes.User.CurrentCompany.Insurance_No;
            report.ReportParameters["AgreementId"].Value = row.AgreementId;

            var reportDlg = new Database.Report(report, false, Database.LabelTypes.Address);
            reportDlg.Show();
        }

        enum InsuranceFiles { Work, Workers }

        async private void BtnMultiPrint_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The check passes only when every selected item already has a stored FileName. An
                // empty selection also passes, since All is true for no items.
                var hasNotFile = ViewModel.SelectedInsurances.All(x => !string.IsNullOrEmpty(x.FileName));

                if (hasNotFile)
                {
                    var folder = new System.Windows.Forms.FolderBrowserDialog()
                    {
                        RootFolder = Environment.SpecialFolder.Desktop,
                        ShowNewFolderButton = true,
                        Description = "محل ذخیره لیست‌های بیمه"
                    };

                    if (folder.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        var files = new List<UploadDownloadArg>();
                        foreach (var item in ViewModel.SelectedInsurances)
                        {
                            // Local names are the year plus a two-digit month: Month 5 with
                            // AgreementRow "3" gives "<Year>05-3.pdf". Only "0" drops the suffix
                            // here, unlike MakeInsuranceListFileName, which also drops null or
                            // empty values.
                            var filePath = $"{item.Year}{item.Month:D2}";
                            if (item.AgreementRow != "0")
                            {
                                filePath += "-" + item.AgreementRow;
                            }

                            filePath = folder.SelectedPath + "\\" + filePath + ".pdf";

                            // Each local write stream is paired with its stored remote name, and
                            // all pairs go to one StartDownload call.
                            files.Add(new UploadDownloadArg(File.OpenWrite(filePath), item.FileName));
                        }

                        var result = await fileUploader.StartDownload(files);

                        if (!result.Item1)
                        {
                            Classes.Alert.Show(result.Item2, "دانلود فایل", this);
                        }
                        else
                        {
                            // On success the streams are closed, so the downloaded bytes are
                            // flushed to disk and the files are released.
                            files.ForEach(x =>
                            {
                                x.Stream.Close();
                                x.Stream.Dispose();
                            });

                            Classes.Alert.Show("با موفقیت انجام شد", "", this);
                        }
                    }
                }
                else
                {
                    Classes.Alert.Show("برای برخی از فایل‌های انتخابی، فایل سامانه بارگزاری نشده است", "", this);
                }
            }
            catch (Exception ex)
            {
                Classes.Alert.Show(ex.Message, "", this);
            };
        }

        /// <summary>
        /// Searches the visual tree depth-first and returns the first descendant of type childItem
        /// in pre-order, checking a child before that child's own children and siblings in index
        /// order. Returns null when no descendant matches.
        /// </summary>
        private childItem FindVisualChild<childItem>(DependencyObject obj) where childItem : DependencyObject
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(obj, i);
                if (child != null && child is childItem)
                    return (childItem)child;
                else
                {
                    childItem childOfChild = FindVisualChild<childItem>(child);
                    if (childOfChild != null)
                        return childOfChild;
                }
            }
            return null;
        }

        async private void Grid_RowIsExpandedChanging(object sender, RowCancelEventArgs e)
        {
            // FillHierarchy runs only when the row reports IsExpanded as true at this point, and a
            // false result sets e.Cancel.
            var row = e.Row as GridViewRow;
            if (row.IsExpanded)
            {
                var result = await ViewModel.FillHierarchy(row.Item as vInsuranceTotal);
                if (!result)
                    e.Cancel = true;

            }
        }

        private void RadGridView_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
        {
            // Called for width changes in a sub-grid, so the two grids are realigned after each
            // resize.
            var subGrid = sender as Telerik.Windows.Controls.RadGridView;
            SetColumnWidth(subGrid);
        }

        private void SetColumnWidth(RadGridView subGrid)
        {
            // The main grid's Year and Month columns each take half of the sub-grid's Peyman plus
            // Select width. For example, widths of 120 and 40 give 80 each, so together the two
            // columns span those two sub-grid columns.
            this.grid.Columns["Year"].Width = (subGrid.Columns["Peyman"].Width.DisplayValue + subGrid.Columns["Select"].Width.DisplayValue) / 2;
            this.grid.Columns["Month"].Width = (subGrid.Columns["Peyman"].Width.DisplayValue + subGrid.Columns["Select"].Width.DisplayValue) / 2;

            var columnNames = new string[] { "Count", "Moshmool", "Total", "EmployerIns", "EmployeeIns", "UnempIns", "TotalIns" };

            // The seven figure columns flow the other way, from the main grid into the sub-grid,
            // so sub-totals line up under their parent values. The code expects each of these
            // names to exist in both grids.
            foreach (var c in columnNames)
            {
                subGrid.Columns[c].Width = this.grid.Columns[c].Width.DisplayValue;
            }

        }

        private void SubGrid_SelectionChanged(object sender, SelectionChangeEventArgs e)
        {
            // The selections of all sub-grids are merged into one ViewModel list, which
            // BtnMultiPrint reads. The foreach casts throw if a selected item is not a
            // vSubInsuranceTotal.
            foreach (vSubInsuranceTotal item in e.AddedItems)
            {
                ViewModel.SelectedInsurances.Add(item);
            }

            foreach (vSubInsuranceTotal item in e.RemovedItems)
            {
                ViewModel.SelectedInsurances.Remove(item);
            }
        }

        private void SubGrid_Loaded(object sender, RoutedEventArgs e)
        {
            SetColumnWidth(sender as RadGridView);
        }

        async private void BtnLoad_Click(object sender, RoutedEventArgs e)
        {
            await ViewModel.LoadData();
        }

        private void Grid_Sorted(object sender, GridViewSortedEventArgs e)
        {
            // Sorting the main grid, and filtering it in the handler below, clears the merged
            // selection list, so multi-print starts from an empty selection.
            ViewModel.SelectedInsurances.Clear();
        }

        private void Grid_Filtered(object sender, GridViewFilteredEventArgs e)
        {
            ViewModel.SelectedInsurances.Clear();
        }

        async private void RadTabControl_PreviewSelectionChanged(object sender, RadSelectionChangedEventArgs e)
        {
            var tab = sender as RadTabControl;

            // SelectedIndex still holds the tab being left here, so the tab being opened is found
            // from the added item.
            switch (tab.Items.IndexOf(e.AddedItems[0]))
            {
                // Tab 0 has no case because OnNavigatedTo loads it. Each flag is set only after
                // its load returns, so switching back to a tab while its first load is still
                // running starts another load.
                case 1:
                    if (!isInsuranceDetialFilled)
                    {
                        await ViewModel.LoadInsuranceDetailData();

                        isInsuranceDetialFilled = true;
                    }
                    break;
                case 2:
                    if (!isTaxFilled)
                    {
                        await ViewModel.LoadTaxData();

                        isTaxFilled = true;
                    }
                    break;
                case 3:
                    if (!isTaxDetailFilled)
                    {
                        await ViewModel.LoadTaxDetailData();

                        isTaxDetailFilled = true;
                    }
                    break;
                case 4:
                    if (!isAgreementFilled)
                    {
                        // The agreements grid itself is handed to the ViewModel's load.
                        await ViewModel.LoadAgreementData(gridAgreements);

                        isAgreementFilled = true;
                    }
                    break;

                case 5:
                    if (!isPricipalsFilled)
                    {
                        await ViewModel.LoadPrincipals();

                        isPricipalsFilled = true;
                    }

                    break;

                default:
                    break;
            }
        }

        async private void BtnLoadAgreements_Click(object sender, RoutedEventArgs e)
        {
            // Reloads regardless of isAgreementFilled and leaves that flag unchanged.
            await ViewModel.LoadAgreementData(gridAgreements);
        }

        /// <summary>
        /// With saveToFile true, asks where to save the PDF. With false, downloads into a temp .pdf
        /// and opens it with the shell's default program through Process.Start.
        /// </summary>
        async private Task Download(object sender, bool saveToFile)
        {
            try
            {
                var row = (sender as Button).CommandParameter as vSubInsuranceTotal;
                var fileName = string.Empty;
                Stream ms;

                if (!saveToFile)
                {
                    fileName = System.IO.Path.GetTempFileName();
                    fileName = System.IO.Path.ChangeExtension(fileName, "pdf");
                    ms = File.OpenWrite(fileName);
                }
                else
                {
                    // The suggested FileName uses row.Month - 1 as an index into months, so Month
                    // must be between 1 and 12.
                    var dlg = new Microsoft.Win32.SaveFileDialog()
                    {
                        Filter = "PDF Files (*.PDF)|*.PDF",
                        FileName = $"بیمه {row.Desctiption} {Salary.Classes.PNumberTString.months[row.Month - 1]} ماه {row.Year}"
                    };

                    // ShowDialog returns bool?, so only an explicit false returns here.
                    if (dlg.ShowDialog() == false)
                    {
                        return;
                    }

                    ms = dlg.OpenFile();
                }

                // One stream and the row's stored remote name go to the downloader. On failure its
                // message is shown and the method returns before closing the stream or opening the
                // file.
                var result = await fileUploader.StartDownload(new List<UploadDownloadArg>() { new UploadDownloadArg(ms, row.FileName) });

                if (!result.Item1)
                {
                    Classes.Alert.Show(result.Item2, "دانلود فایل", this);

                    return;
                }
                // The stream is closed before Process.Start so the temp file is complete and no
                // longer held open when the viewer reads it.
                ms.Close();
                ms.Dispose();
                if (!saveToFile)
                {
                    Process.Start(fileName);
                }
            }
            catch (Exception ex)
            {
                Classes.Alert.Show(ex.Message, "", this);
            }
        }

        async private void BtnDownLoad_Click(object sender, RoutedEventArgs e)
        {
            await Download(sender, true);
        }

        async private void BtnShow_Click(object sender, RoutedEventArgs e)
        {
            await Download(sender, false);
        }

        async private void BtnUpload_Click(object sender, RoutedEventArgs e)
        {
            var row = (sender as Button).CommandParameter as vSubInsuranceTotal;

            // Uploading again replaces the stored FileName, so the user is asked first when a name
            // already exists.
            if (!string.IsNullOrEmpty(row.FileName))
            {
                if (ModernDialog.ShowMessage("فایل قبلا بارگزاری شده است. آیا می‌خواهید مجددا بارگزاری کنید?", "لیست بیمه", MessageBoxButton.YesNo) == MessageBoxResult.No)
                {
                    return;
                }
            }


            var dlg = new Microsoft.Win32.OpenFileDialog()
            {
                Filter = "PDF Files (*.PDF)|*.PDF",
                FileName = string.Empty
            };

            if (dlg.ShowDialog().GetValueOrDefault())
            {
                try
                {
                    using var ms = dlg.OpenFile();
                    // Each upload gets a fresh GUID name, so a re-upload goes under a new remote
                    // name and only the database reference changes.
                    var files = new List<UploadDownloadArg> { new UploadDownloadArg(ms, string.Format("{0}.pdf", System.Guid.NewGuid())) };

                    var result = await fileUploader.StartUpload(files);

                    if (!result.Item1)
                    {
                        Classes.Alert.Show(result.Item2, "", this);
                    }
                    else
                    {
                        try
                        {
                            ViewModel.Busy = true;
                            // The file record for this year, month, agreement and company is
                            // updated in place when found; otherwise a new record is added.
                            var files2 = await ViewModel.Database.tInsuranceFiles
                                .FirstOrDefaultAsync(x => x.Year == row.Year && x.Month == row.Month &&
                                x.AgreementId == row.AgreementId && x.CompanyId == row.CompanyId);

                            if (files2 != null)
                            {
                                files2.FileName = files[0].FileName;
                            }
                            else
                            {
                                ViewModel.Database.tInsuranceFiles.Add(new tInsuranceFiles()
                                {
                                    Year = row.Year,
                                    Month = row.Month,
                                    AgreementId = row.AgreementId,
                                    CompanyId = row.CompanyId,
                                    FileName = files[0].FileName
                                });
                            }

                            await Classes.DatabaseOperator.SaveDatabase(ViewModel.Database);
                            // The reload brings the new FileName onto the row, so later Show and
                            // Download calls use it.
                            await ViewModel.LoadData();
                        }
                        catch
                        {
                            Classes.DatabaseOperator.ConnectError();
                        }
                        finally
                        {
                            ViewModel.Busy = false;
                        }
                    }

                    files.ForEach(x =>
                    {
                        x.Stream.Close();
                        x.Stream.Dispose();
                    });

                }
                catch (Exception ex)
                {
                    Classes.Alert.Show(ex.Message, "", this);
                }
            }
        }

        async private void BtnTax_Click(object sender, RoutedEventArgs e)
        {
            // Works on a tax main-grid row.
            var row = (sender as Button).CommandParameter as vTaxTotal;

            var dlg = new System.Windows.Forms.FolderBrowserDialog()
            {
                RootFolder = Environment.SpecialFolder.Desktop,
                ShowNewFolderButton = true,
                Description = "محل ذخیره لیست مالیاتی"
            };

            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                try
                {
                    ViewModel.Busy = true;
                    // Each detail row becomes one comma-separated line of 39 fields, in the fixed
                    // order of the arguments below. Reordering them changes the file's column
                    // layout, and String.Join writes null values as empty fields.
                    var details = await ViewModel.Database.vTax.Where(x => x.Year == row.Year && x.Month == row.Month && x.CompanyId == row.CompanyId).ToArrayAsync();

                    StringBuilder sb = new StringBuilder();

                    foreach (vTax item in details)
                    {
                        sb.AppendLine(String.Join(",",
                            item.NationalNo, item.Pardakht, item.VaziatMahalKhedmat, item.Estesna, item.Arz, item.ArzTasir, item.Salary, item.Moavagh, item.IsUseHouse, item.UseHouse, item.IsUseCar, item.UseCar, item.SayerMostamar, item.SayerMostamar2, item.Hagh, item.GharardadPazhooheshi, item.Azefekar, item.MissionCost, item.Mission, item.Karaneh, item.Reward, item.PadashAkarSal, item.Eidy, item.PadashAkarKhedmat, item.KhesaratEkhraj, item.BazkharidKhedmat, item.Sanavat, item.BuyLeaves, item.OtherAdds, item.GhairMashmoolMoavagh, item.GhairMostamarGhairNaghdi1, item.GhairMostamarGhairNaghdi2, item.Insurance, item.BimehOmr, item.Total, item.HaghAlTadrish, item.HaghKeshik, item.Refahi, item.HaghAlSay));
                    }

                    var rnd = new System.Random();
                    // The name is WH, the year, a two-digit month and an unpadded random number
                    // from 0 to 99999. For example, Month 7 and a draw of 0.12345 give
                    // "WH<Year>0712345.txt".
                    var fileName = String.Format("WH{0}{1:D2}{2}.txt", row.Year, row.Month, (int)(rnd.NextDouble() * 100000));

                    // The inner catch shows file-write errors as they are. Anything else,
                    // including a failing query, reaches the outer catch and is shown as a
                    // connection error.
                    try
                    {
                        File.WriteAllText(dlg.SelectedPath + "\\" + fileName, sb.ToString());
                        Classes.Alert.Show("با موفقیت انجام شد", "", this);
                    }
                    catch (Exception ex)
                    {
                        Classes.Alert.Show(ex.Message, "", this);
                    }
                }
                catch
                {
                    Classes.DatabaseOperator.ConnectError();
                }
                finally
                {
                    ViewModel.Busy = false;
                }
            }
        }

        async private void BtnAddAgreement_Click(object sender, RoutedEventArgs e)
        {
            // The dialog gets its own new context, separate from ViewModel.Database, and a true
            // result reloads the agreements grid.
            var dlg = new AddAgreement(new WorkTimeDatabaseEntities());
            if (dlg.ShowDialog().GetValueOrDefault())
            {
                await ViewModel.LoadAgreementData(gridAgreements);
            }
        }

        async private void BtnEditAgreement_Click(object sender, RoutedEventArgs e)
        {
            int id = (int)(sender as Button).CommandParameter;
            try
            {
                ViewModel.Busy = true;
                // The agreement is loaded through a fresh context that is then handed to the
                // dialog, so the dialog's changes are tracked by that context, not by the
                // ViewModel's.
                var db = new WorkTimeDatabaseEntities();
                var agreement = await db.tAgreements.FirstOrDefaultAsync(x => x.Id == id);

                var dlg = new AddAgreement(db, agreement);
                if (dlg.ShowDialog().GetValueOrDefault())
                {
                    await ViewModel.LoadAgreementData(gridAgreements);
                }
            }
            catch
            {
                Classes.DatabaseOperator.ConnectError();
            }
            finally
            {
                ViewModel.Busy = false;
            }
        }

        async private void BtnAddPrincipal_Click(object sender, RoutedEventArgs e)
        {
            await AddPrincipal();
        }


        async private void BtnLoadPrincipal_Click(object sender, RoutedEventArgs e)
        {
            await ViewModel.LoadPrincipals();
        }


        async private void BtnEditPrincipal_Click(object sender, RoutedEventArgs e)
        {
            // The principal is loaded from ViewModel.Database, so changes made in the dialog are
            // saved by AddPrincipal's SaveDatabase call on the same context.
            var id = (int)(sender as Button).CommandParameter;

            try
            {
                ViewModel.Busy = true;
                var principal = await ViewModel.Database.tPrincipals.FirstOrDefaultAsync(x => x.Id == id);
                await AddPrincipal(principal);
            }
            catch
            {
                Classes.DatabaseOperator.ConnectError();
            }
            finally
            {
                ViewModel.Busy = false;
            }
        }

        async private void BtnLoadTax_Click(object sender, RoutedEventArgs e)
        {
            await ViewModel.LoadTaxData();
        }

        async private void btnAddTax_Click(object sender, RoutedEventArgs e)
        {
            // As with the insurance add, exceptions from the dialog or the reload are swallowed.
            var dlg = new AddTax();
            try
            {
                if (dlg.ShowDialog().GetValueOrDefault())
                {
                    await ViewModel.LoadTaxData();
                }
            }
            catch
            {
            }
        }

        async private void BtnEditTax_Click(object sender, RoutedEventArgs e)
        {
            var x = (sender as Button).CommandParameter as vTaxTotal;
            // Opens the dialog on the row's year and month, and a true result reloads the tax
            // grid.
            var dlg = new AddTax(x.Year, x.Month);
            if (dlg.ShowDialog().GetValueOrDefault())
            {
                await ViewModel.LoadTaxData();
            }
        }

        async private void BtnExportInsurance_Click(object sender, RoutedEventArgs e)
        {
            await Export(gridInsuranceDetail);
        }

        async private void BtnLoadInsuranceDetail_Click(object sender, RoutedEventArgs e)
        {
            await ViewModel.LoadInsuranceDetailData();
        }

        async private void BtnLoadTaxDetail_Click(object sender, RoutedEventArgs e)
        {
            await ViewModel.LoadTaxDetailData();
        }

        async private void BtnExportTaxDetail_Click(object sender, RoutedEventArgs e)
        {
            await Export(gridTaxDetail);
        }

        async private void BtnExportTax_Click(object sender, RoutedEventArgs e)
        {
            await Export(gridTax);
        }

        async private void BtnExportAgreements_Click(object sender, RoutedEventArgs e)
        {
            await Export(gridAgreements);
        }

        /// <summary>
        /// Busy is set and cleared through the two callbacks passed to Export.Do, not around the
        /// await here.
        /// </summary>
        async private Task Export(RadGridView grid)
        {
            await Salary.Classes.Database.Export.Do(this.Dispatcher, grid, this,
                (() => { ViewModel.Busy = true; }), (() => { ViewModel.Busy = false; }));
        }

        async private void BtnDeleteTax_Click(object sender, RoutedEventArgs e)
        {
            if (ModernDialog.ShowMessage("آیا از حذف لیست مالیاتی مطمئن هستید?", "لیست مالیاتی", MessageBoxButton.YesNo) == MessageBoxResult.No)
            {
                return;
            }

            var row = (sender as Button).CommandParameter as vTaxTotal;

            ViewModel.Busy = true;

            try
            {
                // Uses the same person-id filter as the insurance delete, but runs no dependency
                // check and leaves file records alone.
                var personsId = await ViewModel.Database.tbl_Persons
                    .Where(x => x.CompanyId == Classes.User.CompanyId)
                    .Select(x => x.pkID)
                    .ToListAsync();

                var deleted = ViewModel.Database.Tax.Where(x => x.Year == row.Year && x.Month == row.Month && personsId.Contains(x.PersonId)).AsEnumerable();

                ViewModel.Database.Tax.RemoveRange(deleted);

                // Only a successful save reloads the tax grid.
                if (await Classes.DatabaseOperator.SaveDatabase(ViewModel.Database))
                {
                    await ViewModel.LoadTaxData();
                }
            }
            catch
            {
                Classes.DatabaseOperator.ConnectError();
            }
            finally
            {
                ViewModel.Busy = false;
            }
        }

        /// <summary>
        /// A null principal means add mode; otherwise the given entity is edited in place.
        /// </summary>
        async private Task AddPrincipal(tPrincipals principal = null)
        {
            Boolean adding = false;
            if (principal == null)
                adding = true;


            try
            {
                ViewModel.Busy = true;

                // Customer choices come from a separate DatabaseEntities context, limited to the
                // signed-in user's company.
                var customers = await new DatabaseEntities().vCustomersShort.Where(x => x.MasterComanyId == Classes.User.CompanyId).ToArrayAsync();

                var dlg = new AddPrincipal(customers, principal);
                if (dlg.ShowDialog().GetValueOrDefault())
                {
                    // Only a new principal needs adding. In the shown edit path the entity comes
                    // from ViewModel.Database, so saving alone persists it.
                    if (adding)
                    {
                        ViewModel.Database.tPrincipals.Add(dlg.Principal);
                    }

                    // The principals grid reloads only when the save succeeds. Busy stays true for
                    // the whole time the dialog is open.
                    if (await Salary.Classes.DatabaseOperator.SaveDatabase(ViewModel.Database))
                    {
                        await ViewModel.LoadPrincipals();
                    }
                }
            }
            catch (Exception)
            {
                Classes.DatabaseOperator.ConnectError();
            }
            finally
            {
                ViewModel.Busy = false;
            }
        }
    }
}
