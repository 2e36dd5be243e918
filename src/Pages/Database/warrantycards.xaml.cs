/*
 * Code-behind for a page that manages warranty cards in a Telerik grid over the ViewModel's shared
 * Entity Framework context. New and Edit open AddWarrantyCard on that same context: a confirmed
 * dialog reloads the list and may print the card, and a cancelled one is rolled back with
 * UndoDbContext. Delete reloads only after a successful save, and Show Card writes the stored
 * image bytes to a temp file and opens it. The print buttons pass one or several ids to the
 * WarrantyCard report's HeaderId parameter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Entity;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using Salary.Classes;
using Salary.Reports.DatabaseReports;
using Telerik.Reporting;
using Telerik.Windows.Controls;

namespace Salary.Pages.Database
{
    public partial class WarrantyCards : UserControl, IPageContent
    {
        public WarrantyCards()
        {
            InitializeComponent();
        }

        public void OnNavigatingTo(CancelEventArgs e)
        {
        }

        public async Task OnNavigatedTo()
        {
            DatabaseOperator.ClearAllFilters(grid);
            await ViewModel.FillData();
        }

        public void OnNavigatingFrom(CancelEventArgs e)
        {
            // Answering No cancels navigation and keeps the pending edits; answering Yes leaves
            // without discarding them here.
            if (ViewModel.DataBase.ChangeTracker.HasChanges())
                if (FirstFloor.ModernUI.Windows.Controls.ModernDialog.ShowMessage("تغییرات ذخیره نشده است. آیا مایل به خروج هستید؟", "", MessageBoxButton.YesNo) ==
                    MessageBoxResult.No)
                    e.Cancel = true;
        }

        public void OnNavigatedFrom()
        {
            DatabaseOperator.NavigationParameter = null;
        }

        private async void BtnLoad_Click(object sender, RoutedEventArgs e)
        {
            if (ViewModel.DataBase.ChangeTracker.HasChanges())
                if (FirstFloor.ModernUI.Windows.Controls.ModernDialog.ShowMessage("تغییرات ذخیره نشده است. آیا مایل به به روزرسانی هستید؟", "", MessageBoxButton.YesNo) ==
                    MessageBoxResult.No)
                    return;

            await ViewModel.FillData();
        }

        private async void BtnNew_Click(object sender, RoutedEventArgs e)
        {
            // No id is passed, unlike Edit. On confirm the list is reloaded before the card is
            // printed using the id the dialog exposes.
            var dlg = new AddWarrantyCard(ViewModel.DataBase, ViewModel.Customer);
            if (dlg.ShowDialog().GetValueOrDefault())
            {
                await ViewModel.FillData();
                if (dlg.Print)
                    Print(dlg.WarrantyCard.Id);
            }
            else
            {
                // Rolls back whatever the cancelled dialog left tracked in the shared context, so
                // a later save does not write it.
                UndoChangesHelper.UndoDbContext(ViewModel.DataBase);
            }
        }

        private async void BtnEdit_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Any failure in this block, including a CommandParameter that is not a boxed int,
                // is reported through ConnectError.
                var id = (int)(sender as Button).CommandParameter;
                var dlg = new AddWarrantyCard(ViewModel.DataBase, ViewModel.Customer, id);
                if (dlg.ShowDialog().GetValueOrDefault())
                {
                    await ViewModel.FillData();
                    if (dlg.Print)
                        Print(dlg.WarrantyCard.Id);
                }
                else
                {
                    UndoChangesHelper.UndoDbContext(ViewModel.DataBase);
                }
            }
            catch
            {
                DatabaseOperator.ConnectError();
            }
        }

        private async void BtnDelete_Click(object sender, RoutedEventArgs e)
        {
            if (FirstFloor.ModernUI.Windows.Controls.ModernDialog.ShowMessage("آیا از حذف این کارت مطمئن هستید?", "حذف کارت", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                var id = (int)(sender as Button).CommandParameter;
                // SingleOrDefault yields null if the card no longer exists; the list is then
                // reloaded and nothing is removed.
                var t = ViewModel.DataBase.WarrantyCards.SingleOrDefault(x => x.Id == id);
                if (t == null)
                {
                    await ViewModel.FillData();
                    return;
                }
                ViewModel.DataBase.WarrantyCards.Remove(t);
                // SaveDatabase reports success as a bool. On false the grid is not reloaded and
                // the removal stays tracked in the context.
                if (await DatabaseOperator.SaveDatabase(ViewModel.DataBase))
                    await ViewModel.FillData();
            }
        }

        private async void BtnShowCard_Click(object sender, RoutedEventArgs e)
        {
            
                var id = (int)(sender as Button).CommandParameter;
                try
                {ViewModel.Waiting = true;

               // A failure in the lookup, the write or the launch is shown in an alert, and
               // finally clears Waiting on every path.
               var t = await (ViewModel.DataBase.WarrantyCards.FirstOrDefaultAsync(x => x.Id == id));
                var card = t.Card;
                // The temp file name is fixed, so each view reuses the same file; Process.Start is
                // then given that path to open the image.
                var tmpFile = Path.GetTempPath() + @"\omgtemp.jpg";
                using (FileStream fs = File.OpenWrite(tmpFile))
                {
                    fs.Write(card, 0, card.Length);
                }

                System.Diagnostics.Process.Start(tmpFile);
        }
                catch(Exception ex)
                {
                Classes.Alert.Show(ex.Message, "مشاهده کارت",this);
}finally
                {
                    ViewModel.Waiting = false;
                }
        }

        private void BtnPrint_Click(object sender, RoutedEventArgs e)
        {
            Print((int)(sender as Button).CommandParameter);
        }

        private void Print(int id)
        {
            var report = new Reports.DatabaseReports.WarrantyCard();
            // The report receives the card id through its HeaderId parameter.
            report.ReportParameters["HeaderId"].Value = id;
            new Report(report, false,
                LabelTypes.Address, 1).Show();
        }

        private void BtnMultiplePrint_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Each selected row must be a vWarrantyCards. Ids are boxed to object for the
                // Report constructor, and a failed cast is reported through ConnectError.
                var ids = grid.SelectedItems.Select(x => (object)(((vWarrantyCards)x)).Id).ToList();
                var type = typeof(Reports.DatabaseReports.WarrantyCard);
                new Report(string.Empty, type, "HeaderId", ids, false, LabelTypes.Address).Show();
            }
            catch
            {
                DatabaseOperator.ConnectError();
            }
        }

        private async void btnExport_Click(object sender, RoutedEventArgs e)
        {
            SaveFileDialog dialog = new SaveFileDialog
            {
                DefaultExt = ".xlsx",
                Filter =
                    $"{"Excel"} files (.{"xlsx"})|.{"xlsx"}|{"Portable Document Format"} files (.{"pdf"})|.{"pdf"}",
                FilterIndex = 1
            };
            // Show save file dialog box
            bool? result = dialog.ShowDialog();

            // Process save file dialog box results
            if (result == true)
            {
                ViewModel.Waiting = true;
                await Task.Run(() => {
                    try
                    {

                        // Only an exact, case-sensitive .xlsx or .pdf extension produces a file.
                        // The export runs on the UI thread through Dispatcher.Invoke, which
                        // returns only when it is done, so the stream is closed after the write.
                        if (Path.GetExtension(dialog.FileName) == ".xlsx")
                        {
                            using (Stream stream = dialog.OpenFile())
                            {
                                this.Dispatcher.Invoke(() => grid.ExportToXlsx(stream));
                            }
                        }
                        else if (Path.GetExtension(dialog.FileName) == ".pdf")
                        {
                            using (Stream stream = dialog.OpenFile())
                            {
                                this.Dispatcher.Invoke(() => grid.ExportToPdf(stream));
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        this.Dispatcher.Invoke( ()=> { Classes.Alert.Show(ex.Message, "Export Data",this); });
                    }
                });
                ViewModel.Waiting = false;
            }
        }
    }
}
