/*
 * Code-behind for a page that shows purchase rows in a Telerik grid over the ViewModel's shared
 * Entity Framework context. Typing in the filter box restarts a 500 ms timer, and the Serial
 * column is filtered only when that timer fires. Edit opens AddWarrantyCard on the same context,
 * then either reloads or rolls the context back. Export writes the grid to an .xlsx or .pdf file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Microsoft.Win32;
using Salary.Classes;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;

namespace Salary.Pages.Database
{
    public partial class Buys : UserControl, IPageContent
    {
        #region filter

        /// <summary>
        /// Debounce timer for the serial filter; it is created on the first keystroke and reused
        /// after that.
        /// </summary>
        private DispatcherTimer timer;

        #endregion

        public Buys()
        {
            InitializeComponent();
        }

        public void OnNavigatingTo(CancelEventArgs e)
        {
        }

        public async Task OnNavigatedTo()
        {
            // Clearing the box also raises TextChanged, so the timer later clears the Serial
            // filter as well.
            txtFilterComponents.Text = "";
            DatabaseOperator.ClearAllFilters(grid);
            await ViewModel.FillData();
        }

        public void OnNavigatingFrom(CancelEventArgs e)
        {
            if (ViewModel.DataBase.ChangeTracker.HasChanges())
                if (FirstFloor.ModernUI.Windows.Controls.ModernDialog.ShowMessage("تغییرات ذخیره نشده است. آیا مایل به خروج هستید؟", "", MessageBoxButton.YesNo) ==
                    MessageBoxResult.No)
                    e.Cancel = true;
        }

        public void OnNavigatedFrom()
        {
            // Clears the navigation value held on DatabaseOperator when leaving this page.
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

        private void FilterBySerial()
        {
            // Filter1 is the first condition of the Serial column's field filter. Empty text
            // removes every filter on that column instead; any other text becomes a Contains
            // match, so "12" keeps a serial like "A123".
            var filter = grid.Columns["Serial"].ColumnFilterDescriptor.FieldFilter.Filter1;
            if (string.IsNullOrEmpty(txtFilterComponents.Text))
                grid.Columns["Serial"].ClearFilters();
            else
            {
                filter.Operator = FilterOperator.Contains;
                filter.Value = txtFilterComponents.Text;
            }
        }

        private void txtFilterComponents_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (timer == null)
            {
                timer = new DispatcherTimer() { Interval = TimeSpan.FromMilliseconds(500) };
                timer.Tick += (s, ee) =>
                {
                    timer.Stop();
                    FilterBySerial();
                };
            }

            // Stop followed by Start restarts the countdown on every keystroke: keys at 0 ms and
            // 300 ms give one filter run at 800 ms. The Tick handler stops the timer, so each
            // pause filters once.
            timer.Stop();
            timer.Start();
        }

        private async void BtnEdit_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var id = (int)(sender as Button).CommandParameter;
                var dlg = new AddWarrantyCard(ViewModel.DataBase, ViewModel.Customer, id);
                // The dialog edits this page's own context, so a cancelled dialog is undone there;
                // otherwise its edits would stay tracked and be written by the next save. Any
                // exception, including a failed cast, goes to ConnectError.
                if (dlg.ShowDialog().GetValueOrDefault())
                    await ViewModel.FillData();
                else
                    UndoChangesHelper.UndoDbContext(ViewModel.DataBase);
            }
            catch
            {
                DatabaseOperator.ConnectError();
            }
        }

        private void BtnGetServices_Click(object sender, RoutedEventArgs e)
        {
            // The CommandParameter is passed as the serial; a null parameter throws here and is
            // not caught.
            var dlg = new ServicesOfComponent((sender as Button).CommandParameter.ToString());
            dlg.ShowDialog();
        }

        private async void btnExport_Click(object sender, RoutedEventArgs e)
        {
            // The filter expands to "Excel files (.xlsx)|.xlsx|Portable Document Format files
            // (.pdf)|.pdf"; FilterIndex is 1-based, so Excel is preselected.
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

                        // The extension test is exact and case-sensitive, so any other extension
                        // opens no file. The grid is a UI element and is exported through
                        // Dispatcher.Invoke, which blocks until the export ends, so the using
                        // block closes the stream only afterwards.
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
