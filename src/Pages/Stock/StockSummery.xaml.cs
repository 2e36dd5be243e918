/*
 * Stock summary page with drill-down into an item's sub-parts. Entry requires ViewStock
 * permission, and each arrival clears grid filters and reloads. Showing sub-parts stores the
 * grid's search text in SearchString, clears filters and loads the children by id. Back returns
 * the view model to the main list and runs the stored search again, bringing back the text typed
 * before drilling down.
 */
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Salary.Classes;
using System.Linq;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace Salary.Pages.Stock
{
    public partial class StockSummery : UserControl, IPageContent
    {
        string SearchString;

        public StockSummery()
        {
            InitializeComponent();
        }
        #region Page Events

        public void OnNavigatingTo(CancelEventArgs e)
        {
            if (!User.GetPermission(Actions.ViewStock, true))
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

        private async void BtnShowSubParts_Click(object sender, RoutedEventArgs e)
        {
            // The CommandParameter must be a boxed int, or the cast throws.
            var subId = (int)(sender as Button).CommandParameter;

            // Read before ClearAllFilters runs, so the text entered on the main list is kept.
            SearchString = GetGridSearchText();
            DatabaseOperator.ClearAllFilters(grid);
            await ViewModel.FillChild(subId);
        }

        /// <summary>
        /// Takes the text from the SearchViewModel behind the first search panel found inside the
        /// grid.
        /// </summary>
        string GetGridSearchText() => (grid.ChildrenOfType<GridViewSearchPanel>().First().DataContext as Telerik.Windows.Controls.GridView.SearchPanel.SearchViewModel).SearchText;
        void SearchInGrid(string text) => RadGridViewCommands.SearchByText.Execute(text, grid);

        private void btnBack_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.BackToMain();
            SearchInGrid(SearchString);
        }

        #endregion

    }
}
