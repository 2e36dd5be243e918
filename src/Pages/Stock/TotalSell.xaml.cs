/*
 * Page for yearly sales totals shown in a hierarchical grid. Entry requires ViewFullSellSummery
 * permission. Each arrival clears grid filters and reloads through ViewModel.FillData. Child rows
 * load on demand through FillHierarchy when a row's expansion state changes.
 */
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Salary.Classes;
using Salary.Models.SepidarOffline;

namespace Salary.Pages.Stock
{
    public partial class TotalSell : UserControl, IPageContent
    {
        public TotalSell()
        {
            InitializeComponent();
        }

        #region Page Events

        public void OnNavigatingTo(CancelEventArgs e)
        {
            if (!User.GetPermission(Actions.ViewFullSellSummery, true))
            {
                e.Cancel = true;
                return;
            }
        }

        public async Task OnNavigatedTo()
        {
            DatabaseOperator.ClearAllFilters(grid);
            await ViewModel.FillData();
        }

        public void OnNavigatingFrom(CancelEventArgs e)
        {
        }

        public void OnNavigatedFrom()
        {
        }

        #endregion

        #region Events
     
        private async void BtnLoad_Click(object sender, RoutedEventArgs e)
        {
            await ViewModel.FillData();
        }

        private async void grid_RowIsExpandedChanging(object sender, Telerik.Windows.Controls.GridView.RowCancelEventArgs e)
        {
            // Loads only when the row is a GridViewRow whose IsExpanded is true as the event
            // fires. If the row's item is not a vTotalYearSell, FillHierarchy receives null.
            if (e.Row is Telerik.Windows.Controls.GridView.GridViewRow row && row.IsExpanded)
            {
                await ViewModel.FillHierarchy(row.Item as vTotalYearSell);
            }
        }
        #endregion

    }
}
