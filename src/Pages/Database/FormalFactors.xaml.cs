/*
 * Code-behind for a WPF page that shows formal sales invoices, formal purchase invoices and
 * canceled sales invoices in three grids (grid, gridBuys, gridCenceledSells), all bound to a view
 * model that owns one shared Entity Framework context. Button handlers open add and edit dialogs,
 * then either save the pending changes in that context or undo them, reload through
 * ViewModel.LoadData, and open Telerik reports. Sales invoices are rendered as stamped PDFs by
 * MakePdfOrImageInvoice, then written to a file the user picks or uploaded one by one to a
 * per-company FTP folder, with progress shown through view-model properties. Tax submission,
 * correction, cancellation and inquiry handlers check the sent and confirmed flags of every
 * selected row before opening SendTaxInvoiceMessage, whose ListChanged callback updates those rows
 * in place.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using OMEGA.PdfSigner;
using OMEGA.TaxCollection;
using Salary.Classes;
using Salary.Classes.Letters;
using Salary.Models;
using Salary.Reports.DatabaseReports;
using Salary.ViewModels.Database;
using Telerik.Windows.Controls;

namespace Salary.Pages.Database
{
    /// <summary>
    /// Interaction logic for FormalFactors.xaml 
    /// </summary>
    public partial class FormalFactors : System.Windows.Controls.UserControl, IPageContent
    {
        #region IPageContent

        /// <summary>
        /// Nothing happens here, so navigation to this page is never cancelled at this stage.
        /// </summary>
        public void OnNavigatingTo(System.ComponentModel.CancelEventArgs e)
        {

        }

        /// <summary>
        /// Filters are cleared on all three grids before the reload, so filters left from an
        /// earlier visit cannot hide freshly loaded rows.
        /// </summary>
        public async Task OnNavigatedTo()
        {
            DatabaseOperator.ClearAllFilters(grid);
            DatabaseOperator.ClearAllFilters(gridBuys);
            DatabaseOperator.ClearAllFilters(gridCenceledSells);
            await ViewModel.LoadData(agreementCol);
        }

        /// <summary>
        /// Leaving is cancelled only when the shared context tracks unsaved changes and the user
        /// answers No; with no tracked changes the method returns without prompting.
        /// </summary>
        public void OnNavigatingFrom(System.ComponentModel.CancelEventArgs e)
        {
            if (ViewModel.DataBase.ChangeTracker.HasChanges())
                if (FirstFloor.ModernUI.Windows.Controls.ModernDialog.ShowMessage("تغییرات ذخیره نشده است. آیا مایل به خروج هستید؟", "", MessageBoxButton.YesNo) ==
                System.Windows.MessageBoxResult.No)
                    e.Cancel = true;
        }

        /// <summary>
        /// Clears the static DatabaseOperator.NavigationParameter when the page is left.
        /// </summary>
        public void OnNavigatedFrom()
        {
            DatabaseOperator.NavigationParameter = null;
        }

        #endregion

        public FormalFactors()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Reloads all lists from the database through the same LoadData call that navigation uses.
        /// </summary>
        private async void BtnLoad_Click(object sender, RoutedEventArgs e)
        {
            await ViewModel.LoadData(agreementCol);
        }

        /// <summary>
        /// Waiting is true while the save runs and false after the await completes; the boolean
        /// returned by SaveDatabase is not checked here.
        /// </summary>
        private async void btnSave_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.Waiting = true;
            await DatabaseOperator.SaveDatabase(ViewModel.DataBase);
            ViewModel.Waiting = false;
        }

        /// <summary>
        /// CommandParameter must carry the row as an IFormalInvoiceHeader. An invoice already sent
        /// to the tax system needs one extra Yes before it can be edited; a No returns before the
        /// dialog is built.
        /// </summary>
        private async void btnEdit_Click(object sender, RoutedEventArgs e)
        {
            IFormalInvoiceHeader factorView = (sender as Button).CommandParameter as IFormalInvoiceHeader;
            if (factorView.IsSentToTax)
                if (FirstFloor.ModernUI.Windows.Controls.ModernDialog.ShowMessage("این صورت‌حساب به سامانه مودیان ارسال شده است. آیا از ویرایش آن مطمئن هستید؟",
                    "", MessageBoxButton.YesNo) == MessageBoxResult.No)
                    return;
            int factorId = factorView.Id;

            // The dialog loads the header by Id into the shared context, and FactorDialog then
            // saves, uploads and optionally prints it.
            AddFactor dlg = new AddFactor(ViewModel.DataBase, factorId);
            await FactorDialog(dlg, true);

        }

        /// <summary>
        /// A new invoice starts from the current customer and the current sale/return mode, so in
        /// return mode the dialog creates a return invoice.
        /// </summary>
        private async void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            AddFactor dlg = new AddFactor(ViewModel.DataBase, ViewModel.Customer, ViewModel.IsReturnOnSaleInvoices);
            await FactorDialog(dlg, true);
        }

        /// <summary>
        /// Handles the result of a sales invoice dialog. The user must hold the AddFormalFactor
        /// permission, or nothing happens. If the dialog is accepted, the lists are reloaded (when
        /// refresh is true), the saved invoice is found in the reloaded list, its PDF is uploaded,
        /// and it is printed if the dialog asked for that. If the dialog is cancelled, every
        /// pending change in the shared context is undone, so edits made in the dialog do not
        /// linger for a later save. Exceptions are shown through the dispatcher.
        /// </summary>
        private async Task FactorDialog(AddFactor dlg, bool refresh = false)
        {
            if (User.GetPermission(Classes.Actions.AddFormalFactor))
            {
                try
                {
                    // ShowDialog is modal and returns true only when the user accepts the dialog;
                    // false and null both take the undo branch.
                    if (dlg.ShowDialog() == true)
                    {

                        if (refresh)
                        {
                            ViewModel.Waiting = true;

                            await ViewModel.LoadData(agreementCol);

                            ViewModel.Waiting = false;
                        }

                        // The lookup runs on the list reloaded just above, so a newly added
                        // invoice is found by the Id the dialog assigned to it.
                        FormalFactorView factorView = ViewModel.Factors.Where(x => x.Id == dlg.Factor.Id).FirstOrDefault();

                        var list = new List<FormalFactorView>() { factorView };

                        // Paired with ReleaseFromKeepAlive in the finally block, so the keep-alive
                        // state is released even when the upload or the report throws.
                        App.KeepAlive();

                        await UploadInvoices(list);

                        // Print is set by the dialog itself; when true, the same FormalFactor
                        // report opens for the saved header.
                        if (dlg.Print)
                        {
                            FormalFactor report = new FormalFactor();
                            report.ReportParameters["HeaderId"].Value = dlg.Factor.Id;
                            (new Report(report, false, LabelTypes.Address)).Show();

                        }

                    }
                    else
                        UndoChangesHelper.UndoDbContext(ViewModel.DataBase);
                }
                catch (Exception ex)
                {
                    Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        Salary.Classes.Alert.Show(ex.Message, "خطا در پایگاه داده", this);

                    }));
                }
                finally
                {
                    // Runs whether or not the dialog was accepted, including when permission was
                    // granted but the dialog was cancelled.
                    App.ReleaseFromKeepAlive();
                }
            }
        }

        /// <summary>
        /// CommandParameter is the header Id boxed as an int. A different type throws at the cast.
        /// </summary>
        private void btnPrint_Click(object sender, RoutedEventArgs e)
        {

            int id = (int)(sender as Button).CommandParameter;
            Salary.Reports.DatabaseReports.FormalFactor report = new Salary.Reports.DatabaseReports.FormalFactor();
            report.ReportParameters["HeaderId"].Value = id;

            (new Report(report, false, LabelTypes.Address)).Show();
        }

        /// <summary>
        /// Opens the SellVAT report window directly. No permission check is made and the database
        /// is not reloaded.
        /// </summary>
        private void btnVAT_Click(object sender, RoutedEventArgs e)
        {
            SellVAT report = new SellVAT();
            report.Show();
        }

        /// <summary>
        /// Collects the Ids of every selected sales row and passes them, with the report type and
        /// the parameter name HeaderId, to a Report that fills that parameter with each Id in turn.
        /// Any exception is reported as a connection error.
        /// </summary>
        private void btnMultiPrint_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                List<object> ids = grid.SelectedItems.Select(x => (object)(x as FormalFactorView).Id).ToList();
                Type p = typeof(Salary.Reports.DatabaseReports.FormalFactor);
                Report report = new Report("", p, "HeaderId", ids, false, LabelTypes.Address);
                report.Show();
            }
            catch
            {
                DatabaseOperator.ConnectError();
            }
        }

        /// <summary>
        /// Requires the AddFormalFactor permission. Deletion goes through DeleteLastFormalInvoice
        /// for the current sale/return mode and company, followed by a full reload.
        /// </summary>
        private async void btnDeleteLastInvoice_Click(object sender, RoutedEventArgs e)
        {
            if (User.GetPermission(Classes.Actions.AddFormalFactor))
            {
                // Only the invoice with the highest ShownId can be deleted. An empty list skips
                // this check.
                if (ViewModel.Factors.OrderByDescending(x => x.ShownId).FirstOrDefault()?.IsSentToTax == true)
                {
                    Salary.Classes.Alert.Show("امکان حذف صورت‌حساب ارسال شده وجود ندارد", "سامانه مودیان", this);
                    return;
                }

                // Both confirmations must be answered Yes. Because && short-circuits, a No on the
                // first prompt skips the second.
                if (FirstFloor.ModernUI.Windows.Controls.ModernDialog.ShowMessage("آیا از حذف آخرین فاکتور مطمئن هستید ؟", "حذف آخرین فاکتور رسمی",
                MessageBoxButton.YesNo) == MessageBoxResult.Yes && FirstFloor.ModernUI.Windows.Controls.ModernDialog.ShowMessage("آیا از حذف آخرین فاکتور مطمئن هستید ؟", "حذف آخرین فاکتور رسمی", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    try
                    {
                        // Works on the database for the current company and mode rather than on a
                        // particular row; the grid's copy is refreshed by the reload that follows.
                        ViewModel.DataBase.DeleteLastFormalInvoice(ViewModel.IsReturnOnSaleInvoices, User.CompanyId);
                        await ViewModel.LoadData(agreementCol);
                    }
                    catch
                    {
                        DatabaseOperator.ConnectError();
                    }
                    finally
                    {
                        // Waiting is cleared whether the delete succeeds or fails.
                        ViewModel.Waiting = false;
                    }

                }
            }
        }

        /// <summary>
        /// Same flow as FactorDialog, minus the upload and printing and minus any exception
        /// handling: accept reloads when refresh is true, cancel undoes pending changes in the
        /// shared context.
        /// </summary>
        private async Task BuyInvoiceDialog(AddFormalBuyInvoice dlg, bool refresh = false)
        {
            if (User.GetPermission(Classes.Actions.AddFormalFactor))
            {
                if (dlg.ShowDialog() == true)
                {
                    if (refresh)
                    {
                        ViewModel.Waiting = true;
                        await ViewModel.LoadData(agreementCol);
                        ViewModel.Waiting = false;
                    }
                }
                else
                    UndoChangesHelper.UndoDbContext(ViewModel.DataBase);
            }
        }

        private async void BtnAddBuyInvoice_Click(object sender, RoutedEventArgs e)
        {
            // A new purchase invoice starts from the current customer and is edited in the shared
            // context.
            AddFormalBuyInvoice dlg = new AddFormalBuyInvoice(ViewModel.DataBase, ViewModel.Customer);
            await BuyInvoiceDialog(dlg, true);
        }

        private async void BtnEditBuyInvoice_Click(object sender, RoutedEventArgs e)
        {
            // CommandParameter is the purchase header's pkId boxed as an int.
            int invoiceId = (int)(sender as Button).CommandParameter;
            AddFormalBuyInvoice dlg = new AddFormalBuyInvoice(ViewModel.DataBase, invoiceId);
            await BuyInvoiceDialog(dlg, true);
        }

        /// <summary>
        /// Deletes every selected purchase invoice with a single SQL statement after one
        /// confirmation. For example, selected pkIds 4 and 9 produce "IN (4,9)". The statement goes
        /// straight to the database, bypassing the change tracker, so the reload that follows is
        /// what brings gridBuys and the context back in line with the database.
        /// </summary>
        private async void BtnDeleteSelectedBuyInvoice_Click(object sender, RoutedEventArgs e)
        {
            if (FirstFloor.ModernUI.Windows.Controls.ModernDialog.ShowMessage("آیا از حذف فاکتورها مطمئن هستید؟", "حذف فاکتور",
                MessageBoxButton.YesNo) == MessageBoxResult.No)
                return;
            try
            {
                List<string> ids = gridBuys.SelectedItems.Select(x => (x as FormalBuyInvoiceView).pkId.ToString()).ToList();
                string selectedIds = String.Join(",", ids);

                ViewModel.Waiting = true;
                await ViewModel.DataBase.Database.ExecuteSqlCommandAsync("DELETE FROM [dbo].[FormalBuyInvoiceHeader] WHERE pkId IN (" + selectedIds + ")");
                await ViewModel.LoadData(agreementCol);
            }
            catch
            {
                DatabaseOperator.ConnectError();
            }
            finally
            {
                ViewModel.Waiting = false;
            }
        }

        /// <summary>
        /// The query for unregistered invoice numbers runs on a thread-pool thread so the UI stays
        /// responsive. Alerts must therefore be marshalled back through Dispatcher.Invoke.
        /// </summary>
        private async void BtnMissedInvoices_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.Waiting = true;
            try
            {
                await Task.Run(() =>
                {
                    var list = ViewModel.DataBase.GetMissedFormalSellInvoices(User.CompanyId).ToList();
                    // An empty result shows a "not found" alert instead of an empty message.
                    if (list.Count == 0)
                    {
                        this.Dispatcher.Invoke(new Action(() =>
                        {
                            Salary.Classes.Alert.Show("موردی یافت نشد", "شماره فاکتور ثبت نشده", this);
                        }));

                        // Returns only from the lambda; the finally block below still clears
                        // Waiting.
                        return;
                    }

                    // Numbers are joined with " , ". For example, [12, 15] becomes "12 , 15".
                    string text = String.Join(" , ", list);

                    this.Dispatcher.Invoke(new Action(() =>
                    {
                        Salary.Classes.Alert.Show(text, "شماره فاکتور ثبت نشده", this);
                    }));

                });
            }
            catch
            {
                DatabaseOperator.ConnectError();
            }
            finally
            {
                ViewModel.Waiting = false;
            }
        }

        /// <summary>
        /// Cancels a sales invoice locally. It requires the AddFormalFactor permission and a
        /// confirmation. The invoice must already be sent and confirmed. The method sets IsCanceled
        /// and clears both tax flags. The cleared IsSentToTax is what lets BtnSentTaxCancelInvoices
        /// accept the row later, since that handler requires unsent rows. Changes are saved and
        /// lists reloaded only on a successful save.
        /// </summary>
        private async void BtnCancelSellInvoice_Click(object sender, RoutedEventArgs e)
        {
            if (User.GetPermission(Classes.Actions.AddFormalFactor))
            {
                if (FirstFloor.ModernUI.Windows.Controls.ModernDialog.ShowMessage("آیا از ابطال فاکتور مطمئن هستید؟", "فاکتور فروش",
                MessageBoxButton.YesNo) == MessageBoxResult.No)
                    return;

                try
                {
                    FormalFactorView factorView = (sender as Button).CommandParameter as FormalFactorView;
                    // Both flags must be true. For example, an invoice that was sent but not yet
                    // confirmed by inquiry is rejected here.
                    if (!factorView.IsSentToTax || !factorView.IsConfirmedTax)
                    {
                        Salary.Classes.Alert.Show("امکان ابطال صورت‌حساب ارسال نشده یا استعلام گرفته نشده وجود ندارد", "سامانه مودیان", this);
                        return;
                    }

                    ViewModel.Waiting = true;
                    // Fetches the tracked entity from the shared context, so the flag changes
                    // below are saved by SaveDatabase.
                    FormalFactorHeaders factor = ViewModel.DataBase.FormalFactorHeaders.Where(x => x.Id == factorView.Id).FirstOrDefault();

                    factor.IsCanceled = true;
                    factor.IsConfirmedTax = false;
                    factor.IsSentToTax = false;

                    tCompany company = User.CurrentCompany;
                    // Only when User.CompanyId is 2 is a tax invoice number record of type Back
                    // reserved here.
                    if (User.CompanyId == 2)
                    {
                        TaxData taxData = new TaxData(company.TaxMemoryId, company.PrivateKeyBase64, company.CertificateBase64);
                        (string inno, string taxId) = taxData.GetInvoiceNumber(factor.Date);
                        // If a Back record already exists for this header, the earlier numbers are
                        // kept and no second record is added. This holds even after repeated
                        // cancel and restore cycles.
                        if ((await ViewModel.DataBase.tTaxInvoiceNumbers.FirstOrDefaultAsync(x => x.fkHeaderId == factor.Id && x.fkTypeId == (int)TaxInvoiceTypes.Back)) == null)
                        {
                            tTaxInvoiceNumbers invoiceNumbers = new tTaxInvoiceNumbers
                            {
                                fkHeaderId = factor.Id,
                                fkTypeId = (int)TaxInvoiceTypes.Back,
                                InternalInvoiceNumber = inno,
                                TaxId = taxId
                            };

                            ViewModel.DataBase.tTaxInvoiceNumbers.Add(invoiceNumbers);
                        }

                    }

                    // The reload happens only when SaveDatabase reports success. On failure the
                    // grid keeps its old rows.
                    if (await DatabaseOperator.SaveDatabase(ViewModel.DataBase))
                    {
                        await ViewModel.LoadData(agreementCol);
                    }
                }
                catch
                {
                    DatabaseOperator.ConnectError();
                }
                finally
                {
                    ViewModel.Waiting = false;
                }

            }
        }
        /// <summary>
        /// Same as btnMultiPrint_Click, but takes the Ids from the canceled sales grid.
        /// </summary>
        private void BtnMultiPrintCanceledSellInvoices_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                List<object> ids = gridCenceledSells.SelectedItems.Select(x => (object)(x as FormalFactorViewCanceled).Id).ToList();
                Type p = typeof(Salary.Reports.DatabaseReports.FormalFactor);
                Report report = new Report("", p, "HeaderId", ids, false, LabelTypes.Address);
                report.Show();
            }
            catch
            {
                DatabaseOperator.ConnectError();
            }
        }

        private void BtnPrintCanceledSell_Click(object sender, RoutedEventArgs e)
        {
            // CommandParameter is the canceled header's Id boxed as an int.
            int id = (int)(sender as Button).CommandParameter;
            Salary.Reports.DatabaseReports.FormalFactor report = new Salary.Reports.DatabaseReports.FormalFactor();
            report.ReportParameters["HeaderId"].Value = id;

            (new Report(report, false, LabelTypes.Address)).Show();
        }

        /// <summary>
        /// Restores a canceled sales invoice. It requires permission and a confirmation. Rows whose
        /// cancellation was already sent to the tax system are refused. Only IsCanceled is cleared;
        /// the tax flags stay as they are.
        /// </summary>
        private async void BtnPrintReturnFromCanceledSell_Click(object sender, RoutedEventArgs e)
        {
            if (User.GetPermission(Classes.Actions.AddFormalFactor))
            {
                if (FirstFloor.ModernUI.Windows.Controls.ModernDialog.ShowMessage("آیا از برگشت از ابطال فاکتور مطمئن هستید؟", "فاکتور فروش ابطالی",
                MessageBoxButton.YesNo) == MessageBoxResult.No)
                    return;

                try
                {
                    FormalFactorViewCanceled factorView = (sender as Button).CommandParameter as FormalFactorViewCanceled;
                    if (factorView.IsSentToTax)
                    {
                        Salary.Classes.Alert.Show("امکان برگشت از ابطال صورت‌حساب ارسال شده وجود ندارد", "سامانه مودیان", this);
                        return;
                    }

                    // Like the cancel step, this loads the tracked entity so the change is saved
                    // with the context.
                    FormalFactorHeaders factor = ViewModel.DataBase.FormalFactorHeaders.Where(x => x.Id == factorView.Id).FirstOrDefault();
                    factor.IsCanceled = false;
                    ViewModel.Waiting = true;


                    if (await DatabaseOperator.SaveDatabase(ViewModel.DataBase))
                    {
                        await ViewModel.LoadData(agreementCol);
                    }
                }
                catch
                {
                    DatabaseOperator.ConnectError();
                }
                finally
                {
                    ViewModel.Waiting = false;
                }

            }
        }

        /// <summary>
        /// Opens the BuyVAT report directly, with no permission check.
        /// </summary>
        private void BtnVATSellInvoices_Click(object sender, RoutedEventArgs e)
        {
            BuyVAT report = new BuyVAT();
            report.Show();
        }

        /// <summary>
        /// Wraps the clicked row in a one-item list and reuses the multi-row save path.
        /// </summary>
        private async void BtnPrintWithStamp_Click(object sender, RoutedEventArgs e)
        {

            List<FormalFactorView> rows = new List<FormalFactorView> { (sender as Button).CommandParameter as FormalFactorView };
            await SaveInvoiceAsync(rows);

        }

        /// <summary>
        /// Suggests a file name and writes a single stamped PDF containing every given invoice. One
        /// row gives "CampanyName - ShownId", e.g. "X - 57.pdf". Several rows that share a
        /// CustomerNo give just the company name. Mixed customers give ".pdf". An empty list takes
        /// the else branch, where All is true for no items and FirstOrDefault is null, so it also
        /// gives ".pdf".
        /// </summary>
        private async Task SaveInvoiceAsync(List<FormalFactorView> rows)
        {
            string fileName = String.Empty;
            if (rows.Count == 1)
                fileName = $"{rows.First().CampanyName} - {rows.First().ShownId}";
            else
                if (rows.All(x => x.CustomerNo == rows.First().CustomerNo))
                fileName = rows.FirstOrDefault()?.CampanyName ?? "";

            Microsoft.Win32.SaveFileDialog saveFileDialog = new Microsoft.Win32.SaveFileDialog
            {
                Title = "Save Invoice",
                Filter = "Pdf Files (*.pdf)|*.pdf",
                FileName = fileName + ".pdf"
            };

            if (saveFileDialog.ShowDialog() == true)
            {
                // The file stream is disposed when the using block ends, after rendering and
                // encryption have finished.
                using (Stream stream = saveFileDialog.OpenFile())
                {
                    try
                    {
                        ViewModel.Waiting = true;
                        await MakePdfOrImageInvoice(stream, rows.Select(x => x.Id).ToList(), FileTypes.PDF);
                    }
                    catch (Exception ex)
                    {
                        // Rendering errors are shown in an alert rather than rethrown; the file
                        // may already have been created at that point.
                        Salary.Classes.Alert.Show(ex.Message, "Save Invoice", this);
                    }
                    finally
                    {
                        ViewModel.Waiting = false;
                    }
                }
            }
        }

        /// <summary>
        /// Uploads every selected sales row; KeepAlive and ReleaseFromKeepAlive bracket the upload.
        /// </summary>
        private async void BtnUpload_Click(object sender, RoutedEventArgs e)
        {
            List<FormalFactorView> rows = grid.SelectedItems.Select(x => x as FormalFactorView).ToList();
            try
            {
                App.KeepAlive();
                await UploadInvoices(rows);
            }
            finally
            {
                App.ReleaseFromKeepAlive();
            }
        }

        /// <summary>
        /// Renders each row as its own stamped PDF in memory and uploads it to the FTP folder for
        /// the current company. Work stops at the first error, whether that error is raised by the
        /// FTP Error event (through hasError) or thrown by rendering or upload (through break).
        /// CurrentUploadFile and TotalUploadFiles let the Complete handler tell when the last file
        /// has finished.
        /// </summary>
        private async Task UploadInvoices(List<FormalFactorView> rows)
        {
            bool hasError = false;
            App.KeepAlive();
            Ftp ftp = new Ftp(Salary.Properties.Settings.Default.FTPDocumentsServer, Salary.Properties.Settings.Default.FTPDocumentsUserName,
               Salary.Properties.Settings.Default.FTPDocumentsPassword);

            ftp.Complete += delegate (string error)
            {
                // Complete can fire for every file; uploading ends here only when the finished
                // file is the last one, e.g. file 3 of 3.
                if (ViewModel.CurrentUploadFile == ViewModel.TotalUploadFiles)
                {
                    ViewModel.InUploading = false;
                    App.ReleaseFromKeepAlive();
                }
            };

            ftp.Error += delegate (string error)
            {
                ViewModel.InUploading = false;
                App.ReleaseFromKeepAlive();
                // Setting hasError makes the loop stop before the next file; the file already in
                // progress is not affected.
                hasError = true;
                Salary.Classes.Alert.Show(error, "آپلود فایل", this);
            };

            ftp.ProgressChanged += delegate (int percent)
            {
                ViewModel.Progress = percent;
            };

            ViewModel.TotalUploadFiles = rows.Count;
            ViewModel.Progress = 0;
            ViewModel.InUploading = true;
            string path = $"{Salary.Properties.Settings.Default.FTPFormalInvoicesPath}/{User.CompanyId}";
            // The per-company directory is created before any upload, so every file lands in
            // path/CompanyId.
            await ftp.CreateDirectory(path);
            foreach (FormalFactorView row in rows)
            {
                if (hasError)
                    break;

                // The counter is 1-based: the third row in the list gives 3.
                ViewModel.CurrentUploadFile = rows.IndexOf(row) + 1;

                try
                {
                    using (MemoryStream stream = new MemoryStream())
                    {
                        await makePdfInvoice(stream, row);

                        string fileName;
                        // A return invoice gets an R prefix, so "120.pdf" and "R120.pdf" keep a
                        // sale and a return with the same ShownId apart in one folder.
                        if (!row.IsReturnInvoice)
                            fileName = $"{row.ShownId}.pdf";
                        else
                            fileName = $"R{row.ShownId}.pdf";

                        // Rendering leaves the stream at its end, and the upload reads from there.
                        stream.Position = 0;
                        // No cancellation token is passed, so an upload already started runs to
                        // completion or failure.
                        await ftp.UploadAsync(path, fileName, stream, default(System.Threading.CancellationToken));
                    }
                }
                catch (Exception ex)
                {
                    Salary.Classes.Alert.Show(ex.Message, "آپلود فایل", this);
                    // Stops the remaining uploads after the first thrown exception.
                    break;
                }

            }

            // Resets the uploading state after the loop, even if neither Complete nor Error has
            // run.
            ViewModel.InUploading = false;
            App.ReleaseFromKeepAlive();
        }

        /// <summary>
        /// Single-invoice form of MakePdfOrImageInvoice, always rendered as PDF.
        /// </summary>
        private async Task makePdfInvoice(Stream fs, FormalFactorView row)
        {
            List<int> list = new List<int> { row.Id };
            await MakePdfOrImageInvoice(fs, list, FileTypes.PDF);
        }

        /// <summary>
        /// Runs on a thread-pool thread. It builds one ReportBook holding a FormalFactor report per
        /// Id, each with ShowStamp true, and renders the whole book in one pass: PDF by default,
        /// otherwise JPEG at 300 dpi in both directions. The rendered bytes are written to fs, and
        /// PdfOperator.Encrypt is then applied to that same stream only for PDF output.
        /// </summary>
        private async Task MakePdfOrImageInvoice(Stream fs, List<int> ids, FileTypes fileType = FileTypes.PDF)
        {
            await Task.Run(() =>
            {

                Telerik.Reporting.Processing.ReportProcessor reportProcessor = new Telerik.Reporting.Processing.ReportProcessor();

                System.Collections.Hashtable deviceInfo = new System.Collections.Hashtable();
                Telerik.Reporting.InstanceReportSource instanceReportSource = new Telerik.Reporting.InstanceReportSource();

                Telerik.Reporting.ReportBook reportBook = new Telerik.Reporting.ReportBook();
                // The order of ids is the page order inside the rendered document.
                foreach (var id in ids)
                {

                    Salary.Reports.DatabaseReports.FormalFactor rep = new Salary.Reports.DatabaseReports.FormalFactor();
                    rep.ReportParameters["HeaderId"].Value = id;
                    rep.ReportParameters["ShowStamp"].Value = true;

                    reportBook.ReportSources.Add(rep);
                }
                instanceReportSource.ReportDocument = reportBook;
                Telerik.Reporting.Processing.RenderingResult result;
                if (fileType == FileTypes.PDF)
                    result = reportProcessor.RenderReport("PDF", instanceReportSource, deviceInfo);
                else
                {
                    // These device settings are added only for image output; the PDF path uses an
                    // empty deviceInfo table.
                    deviceInfo.Add("OutputFormat", "JPEG");
                    deviceInfo.Add("DpiX", 300);
                    deviceInfo.Add("DpiY", 300);
                    result = reportProcessor.RenderReport("IMAGE", instanceReportSource, deviceInfo);
                }

                // Bytes are written at the stream's current position and leave the position at the
                // end, which is why UploadInvoices rewinds the stream before uploading.
                fs.Write(result.DocumentBytes, 0, result.DocumentBytes.Length);

                // Encryption runs only after the bytes are written, and only for PDF; images are
                // written as rendered.
                if (fileType == FileTypes.PDF)
                    PdfOperator.Encrypt(fs);

            });

        }

        private async void BtnSaveMultiple_Click(object sender, RoutedEventArgs e)
        {
            // Cast requires every selected item to be a FormalFactorView; any other item throws.
            List<FormalFactorView> rows = grid.SelectedItems.Cast<FormalFactorView>().ToList();
            await SaveInvoiceAsync(rows);
        }

        /// <summary>
        /// Switching between sales and returns refills the lists through FillData rather than
        /// LoadData.
        /// </summary>
        private async void ToggleIsReturnInvoice(object sender, RoutedEventArgs e)
        {
            await ViewModel.FillData();
        }

        /// <summary>
        /// Sends the selected sales rows to the tax system. Every selected row must be unsent:
        /// equal counts mean none of them was sent. Return mode sends them as SellWithdrawal, sale
        /// mode as SalesNormal. An empty selection passes the check with 0 equal to 0.
        /// </summary>
        private void BtnSentTaxInvoices_Click(object sender, RoutedEventArgs e)
        {
            var rows = grid.SelectedItems
                            .Select(x => x as IFormalInvoiceHeader).ToList();

            var notSent = rows.Where(x => !x.IsSentToTax);
            if (notSent.Count() == rows.Count())
            {
                // The first argument is true in the send handlers and false in the inquiry
                // handlers.
                var window = new SendTaxInvoiceMessage(true, rows, ViewModel.IsReturnOnSaleInvoices ? TaxInvoiceTypes.SellWithdrawal : TaxInvoiceTypes.SalesNormal);
                // Each status reported back by the window updates the matching row's flags in
                // Factors and rebinds the grid. First throws if the reported Id is not in Factors.
                window.ListChanged += delegate (int id, bool sent, bool confirm)
                   {
                       FormalFactorView f = ViewModel.Factors.First(x => x.Id == id);
                       f.IsConfirmedTax = confirm;
                       f.IsSentToTax = sent;
                       grid.Rebind();
                   };
                // The window is built and subscribed first, but shown only when CanOpen allows it.
                if (SendTaxInvoiceMessage.CanOpen())
                    window.Show();
            }
            else
                Alert.Show("برخی از صورت‌حساب‌های انتخابی قبلا ارسال شده‌اند", "", this);
        }
        /// <summary>
        /// Sends selected sales rows as Correction invoices; this is allowed only in sale mode, and
        /// all rows must be unsent.
        /// </summary>
        private void BtnSentTaxCurrectionInvoices_Click(object sender, RoutedEventArgs e)
        {
            if (ViewModel.IsReturnOnSaleInvoices == false)
            {
                var rows = grid.SelectedItems
                           .Select(x => x as IFormalInvoiceHeader).ToList();

                var notSent = rows.Where(x => !x.IsSentToTax);
                if (notSent.Count() == rows.Count())
                {
                    var window = new SendTaxInvoiceMessage(true, rows, TaxInvoiceTypes.Correction);
                    window.ListChanged += delegate (int id, bool sent, bool confirm)
                    {
                        FormalFactorView f = ViewModel.Factors.First(x => x.Id == id);
                        f.IsConfirmedTax = confirm;
                        f.IsSentToTax = sent;
                        grid.Rebind();
                    };
                    if (SendTaxInvoiceMessage.CanOpen())
                        window.Show();
                }
                else
                    Alert.Show("برخی از صورت‌حساب‌های انتخابی قبلا ارسال شده‌اند", "", this);
            }
            else
            {
                Alert.Show("امکان ارسال صورت‌حساب اصلاحی برای برگشت از فروش وجود ندارد", "", this);
            }

        }

        /// <summary>
        /// Inquiry needs every selected row to be sent but not yet confirmed. For example,
        /// selecting one confirmed row alongside unconfirmed ones fails the count check.
        /// </summary>
        private void BtnSentTaxInqueryInvoices_Click(object sender, RoutedEventArgs e)
        {
            var rows = grid.SelectedItems
                            .Select(x => x as IFormalInvoiceHeader).ToList();

            var notSent = rows.Where(x => x.IsSentToTax && !x.IsConfirmedTax);
            if (notSent.Count() == rows.Count())
            {
                var window = new SendTaxInvoiceMessage(false, rows, TaxInvoiceTypes.SalesNormal);
                window.ListChanged += delegate (int id, bool sent, bool confirm)
                {
                    FormalFactorView f = ViewModel.Factors.First(x => x.Id == id);
                    f.IsConfirmedTax = confirm;
                    f.IsSentToTax = sent;
                    grid.Rebind();
                };
                if (SendTaxInvoiceMessage.CanOpen())
                    window.Show();
            }
            else
                Alert.Show("یا صورت‌حساب برای برخی ارسال نشده‌است یا قبلا استعلام گرفته شده است", "", this);
        }
        /// <summary>
        /// Sends canceled invoices as type Back, in sale mode only. The cancel step cleared
        /// IsSentToTax, so canceled rows qualify until this submission marks them sent.
        /// </summary>
        private void BtnSentTaxCancelInvoices_Click(object sender, RoutedEventArgs e)
        {
            if (ViewModel.IsReturnOnSaleInvoices == false)
            {
                var rows = gridCenceledSells.SelectedItems
                                    .Select(x => x as IFormalInvoiceHeader).ToList();

                var notSent = rows.Where(x => !x.IsSentToTax);
                if (notSent.Count() == rows.Count())
                {
                    var window = new SendTaxInvoiceMessage(true, rows, TaxInvoiceTypes.Back);
                    window.ListChanged += delegate (int id, bool sent, bool confirm)
                    {
                        // Updates go to SellCanceledInvoices and rebind the canceled grid instead
                        // of the main one.
                        FormalFactorViewCanceled f = ViewModel.SellCanceledInvoices.First(x => x.Id == id);
                        f.IsConfirmedTax = confirm;
                        f.IsSentToTax = sent;
                        gridCenceledSells.Rebind();
                    };
                    if (SendTaxInvoiceMessage.CanOpen())
                        window.Show();
                }
                else
                    Alert.Show("برخی از صورت‌حساب‌های انتخابی قبلا ارسال شده‌اند", "", this);
            }
            else
                Alert.Show("امکان ارسال صورت‌حساب وجود ندارد", "", this);
        }

        /// <summary>
        /// Inquiry on canceled invoices follows the same sent-but-unconfirmed rule as the sales
        /// inquiry and works in sale mode only.
        /// </summary>
        private void BtnSentTaxInqueryCanceledInvoices_Click(object sender, RoutedEventArgs e)
        {
            if (ViewModel.IsReturnOnSaleInvoices == false)
            {
                var rows = gridCenceledSells.SelectedItems
                                    .Select(x => x as IFormalInvoiceHeader).ToList();

                var notSent = rows.Where(x => x.IsSentToTax && !x.IsConfirmedTax);
                if (notSent.Count() == rows.Count())
                {
                    var window = new SendTaxInvoiceMessage(false, rows, TaxInvoiceTypes.SalesNormal);
                    window.ListChanged += delegate (int id, bool sent, bool confirm)
                    {
                        FormalFactorViewCanceled f = ViewModel.SellCanceledInvoices.First(x => x.Id == id);
                        f.IsConfirmedTax = confirm;
                        f.IsSentToTax = sent;
                        gridCenceledSells.Rebind();
                    };

                    if (SendTaxInvoiceMessage.CanOpen())
                        window.Show();
                }
                else
                    Alert.Show("یا صورت‌حساب برای برخی ارسال نشده‌است یا قبلا استعلام گرفته شده است", "", this);
            }
            else
                Alert.Show("امکان استعلام صورت‌حساب وجود ندارد", "", this);
        }

        /// <summary>
        /// Copies a row total to the clipboard as set by the button's Tag, which must hold at least
        /// two parts separated by "|". A first part of "n" picks BeforeTaxTotal, anything else
        /// picks TotalAfterTax. A second part of "d" gives grouped digits passed through
        /// ConvertNumbersToPersian with "," replaced by "٬"; anything else uses
        /// PNumberTString.num2str. For example, "n|d" with 1234567 first formats "1,234,567". The
        /// chosen total must be non-null, since value.Value is read.
        /// </summary>
        private void BtnCopy_Click(object sender, RoutedEventArgs e)
        {
            Button btn = sender as Button;
            string text = btn.Tag.ToString();
            FormalFactorView row = btn.CommandParameter as FormalFactorView;
            string[] p = text.Split('|');
            long? value = p[0] == "n" ? row.BeforeTaxTotal : row.TotalAfterTax;
            string result;
            if (p[1] == "d")
                result = DatabaseOperator.ConvertNumbersToPersian(value.Value.ToString("N0")).Replace(",", "٬");
            else
                result = PNumberTString.num2str(value.Value);

            Clipboard.SetText(result);

        }
    }
}
