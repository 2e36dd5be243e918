/*
 * Backs a database page with a grid over its view model's data. Each entry clears the grid
 * filters, loads the data and sorts by Date ascending. Leaving resets
 * DatabaseOperator.NavigationParameter to null, and with unsaved tracked edits it asks first and
 * cancels on No. Row buttons copy their CommandParameter text to the clipboard or rebind the grid.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using FirstFloor.ModernUI.Windows;
using FirstFloor.ModernUI.Windows.Controls;
using FirstFloor.ModernUI.Windows.Navigation;
using Salary.Classes;
using Salary.ViewModels.Database;
using Telerik.Windows.Data;

namespace Salary.Pages.Database
{
    /// <summary>
    ///     Interaction logic for SMSs.xaml
    /// </summary>
    public partial class SMSs : IContent
    {
        public SMSs()
        {
            InitializeComponent();
        }

        #region IContent Members
        
        public void OnFragmentNavigation(FragmentNavigationEventArgs e)
        {
        }
        public void OnNavigatedFrom(NavigationEventArgs e)
        {
            DatabaseOperator.NavigationParameter = null;
        }
        public async void OnNavigatedTo(NavigationEventArgs e)
        {
            // Filters are cleared before the load, and the Date sort is set after it, so every
            // visit starts unfiltered and sorted; BtnLoad_OnClick sets the same sort again after a
            // reload.
            DatabaseOperator.ClearAllFilters(grid);
            await ViewModel.FillData();
            this.grid.Columns["Date"].SortingState = Telerik.Windows.Controls.SortingState.Ascending;
        }
        public void OnNavigatingFrom(NavigatingCancelEventArgs e)
        {
            if (ViewModel.DataBase.ChangeTracker.HasChanges())
                if (ModernDialog.ShowMessage("تغییرات ذخیره نشده است. آیا مایل به خروج هستید؟", "", MessageBoxButton.YesNo) ==
                    MessageBoxResult.No)
                {
                    e.Cancel = true;
                    return;
                }
        }
        #endregion
        
        private void btnCheck_Click(object sender, RoutedEventArgs e)
        {
        }
        private async void BtnLoad_OnClick(object sender, RoutedEventArgs e)
        {
            await ViewModel.FillData();
            this.grid.Columns["Date"].SortingState = Telerik.Windows.Controls.SortingState.Ascending;
        }

        private void BtnReLoadOneSMS_Click(object sender, RoutedEventArgs e)
        {
            var id = (long)(sender as Button).CommandParameter;
            // Rebind rebuilds the grid's rows from its current source without calling FillData.
            grid.Rebind();
        }

        private void BtnCopy_OnClick(object sender, RoutedEventArgs e)
        {
            // The parameter is turned into text with ToString before it goes to MyClipboard.
            MyClipboard.SetText((sender as Button).CommandParameter.ToString());
        }
    }
}
