/*
 * Backs a database page whose view model supplies the data. Entering the page loads the view model
 * and fills two combo boxes with lookup lists. Reloading or leaving asks first when the change
 * tracker holds unsaved edits. Buttons save the context, open address label reports for one record
 * by its id, and collect ink categories into a print list that the two ink label reports read.
 * Grid handlers set the current company on new rows and ask before a deletion goes ahead.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Entity;
using System.Linq;
using System.Printing;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using FirstFloor.ModernUI.Windows;
using FirstFloor.ModernUI.Windows.Controls;
using FirstFloor.ModernUI.Windows.Navigation;
using Salary.Classes;
using Salary.Reports.DatabaseReports;
using Salary.ViewModels.Database;
using Telerik.Windows.Controls.GridView;

namespace Salary.Pages.Database
{
    /// <summary>
    ///     Interaction logic for Others.xaml
    /// </summary>
    public partial class Others :  IPageContent
    {
        public Others()
        {
            InitializeComponent();
        }
        public void OnNavigatingTo(CancelEventArgs e)
        {
        }

        public async Task OnNavigatedTo()
        {
            // The view model is loaded before Waiting is raised, so Waiting covers only the two
            // lookup queries. ToListAsync materializes each table into a plain list for its combo
            // box. A failure in either query goes to DatabaseOperator.ConnectError, and finally
            // clears Waiting either way.
            await ViewModel.FillData();
            ViewModel.Waiting = true;
            try
            {
                cmdInkParent.ItemsSource = await ViewModel.DataBase.InkSellCategory.ToListAsync();
                cmdUnit.ItemsSource = await ViewModel.DataBase.FormalGoodsUnitOfMeasurement.ToListAsync();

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

        public void OnNavigatedFrom()
        {
        }
        
        private async void BtnLoad_Click(object sender, RoutedEventArgs e)
        {
            // Pending tracked edits trigger a Yes/No prompt. No keeps the edits and skips the
            // reload, while Yes or a clean tracker goes on to FillData.
            if (ViewModel.DataBase.ChangeTracker.HasChanges())
                if (ModernDialog.ShowMessage("تغییرات ذخیره نشده است. آیا مایل به به روزرسانی هستید؟", "", MessageBoxButton.YesNo) ==
                    MessageBoxResult.No)
                {
                    return;
                }

            await ViewModel.FillData();
        }
        public void OnNavigatingFrom(CancelEventArgs e)
        {
            if (ViewModel.DataBase.ChangeTracker.HasChanges())
                if (ModernDialog.ShowMessage("تغییرات ذخیره نشده است. آیا مایل به خروج هستید؟", "", MessageBoxButton.YesNo) ==
                    MessageBoxResult.No)
                {
                    // Cancelling the navigation keeps the user on the page with the unsaved edits
                    // intact.
                    e.Cancel = true;
                }
        }
        private async void btnSave_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.Waiting = true;
            await DatabaseOperator.SaveDatabase(ViewModel.DataBase);
            ViewModel.Waiting = false;
        }
        private void btnBarbari_Click(object sender, RoutedEventArgs e)
        {
            // The button's CommandParameter carries the record id, which becomes the report's Id
            // parameter. btnPost_Click repeats these steps with TransfersPost.
            var id = (int)((sender as Button)?.CommandParameter);
            var print = new Salary.Reports.DatabaseReports.Transfers(false);
            print.ReportParameters["Id"].Value = id;
            var report = new Report(print, true, LabelTypes.Address);
            report.Show();
        }

        private void btnPost_Click(object sender, RoutedEventArgs e)
        {
            var id = (int)((sender as Button)?.CommandParameter);
            var print = new Salary.Reports.DatabaseReports.TransfersPost(false);
            print.ReportParameters["Id"].Value = id;
            var report = new Report(print, true, LabelTypes.Address);
            report.Show();
        }

        private void btnAddtoList_Click(object sender, RoutedEventArgs e)
        {
            // Adds the category from the button's CommandParameter once per unit of the nudNoAdd
            // value, so a value of 3 puts the same object into PrintList three times and 0 adds
            // nothing.
            for (var i = 0;
                i < ((Telerik.Windows.Controls.RadRangeBase)nudNoAdd).Value;
                i++)
                ViewModel.PrintList.Add((InkSellCategory)((sender as Button)
                    ?.CommandParameter));
        }

        private void btnClearList_Click(object sender, RoutedEventArgs e)
        {
            // Printing does not empty PrintList, so its entries stay across prints until they are
            // cleared here.
            ViewModel.PrintList.Clear();
        }

        private void btnPrintLarge_Click(object sender, RoutedEventArgs e)
        {
            // Both ink label reports read the whole PrintList: this one through InkLabelbottle and
            // the small variant through InkLabelCatridge.
            var report = new Report(new InkLabelbottle(ViewModel.PrintList), true, LabelTypes.Ink);
            report.Show();
        }

        private void btnPrintSmall_Click(object sender, RoutedEventArgs e)
        {
            var report = new Report(new InkLabelCatridge(ViewModel.PrintList), true, LabelTypes.Ink);
            report.Show();
        }

        private void RadGridView_AddingNewDataItem(object sender, GridViewAddingNewEventArgs e)
        {
            // Each adding handler hands the grid a new entity whose CompanyId is already set from
            // User.CompanyId: cheque books here, formal sell goods and formal buy goods below.
            var newData = new ChequeBooks()
            {
                CompanyId = User.CompanyId
            };
            e.NewObject = newData;
        }

        private void GridSellGoods_AddingNewData(object sender, GridViewAddingNewEventArgs e)
        {
            var newData = new FormalGoods()
            {
                CompanyId = User.CompanyId
            };
            e.NewObject = newData;
        }

        private void GridBuyGood_AddingNewItem(object sender, GridViewAddingNewEventArgs e)
        {
            var newData = new FormalBuyGoods()
            {
                CompanyId = User.CompanyId
            };
            e.NewObject = newData;
        }
      
        private void RadGridView_Deleting(object sender, Telerik.Windows.Controls.GridViewDeletingEventArgs e)
        {
            if (ModernDialog.ShowMessage("آیا از حذف ردیف مطمئن هستید؟", "", MessageBoxButton.YesNo) ==
                MessageBoxResult.Yes)
            {
                // Only the first item of the deletion is checked, and only a FormalGoodsSepidar is
                // removed from its set through the context. Other item types are left to the
                // grid's own deletion.
                if (e.Items.First() is FormalGoodsSepidar selectItem)
                {
                    try
                    {
                        ViewModel.DataBase.FormalGoodsSepidar.Remove(selectItem);
                    }
                    catch 
                    {
                    }
                }
            }
            else
            {
                // Answering No cancels the deletion, so the row stays in the grid.
                e.Cancel = true;
            }
        }
    
    }

}
