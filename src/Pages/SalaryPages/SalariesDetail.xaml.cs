/*
 * Shows a salary-detail grid whose hidden columns are remembered across visits in the
 * SalaryVisibleColumns user setting. Opening the page fills the view model, then hides each column
 * whose header text appears in that pipe-separated setting. Leaving the page writes back the
 * headers of all currently hidden columns and saves the setting. So the setting holds the hidden
 * headers, not the visible ones.
 */
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Salary.Classes;
using Salary.Classes.Database;
using Salary.Properties;
using Telerik.Windows.Controls;

namespace Salary.Pages.SalaryPages
{
    public partial class SalariesDetail : UserControl, IPageContent
    {

        public SalariesDetail()
        {
            
            InitializeComponent();

        }

        public void OnNavigatingTo(CancelEventArgs e)
        {
            if (!User.GetPermission(Actions.ShowSalary))
                e.Cancel = true;
        }

        public async Task OnNavigatedTo()
        {
            await ViewModel.Fill();

            //load columns
            string[] columns = Properties.Settings.Default.SalaryVisibleColumns.Split('|');
            // Columns are matched by header text, so renaming a header drops its saved state.
            foreach (var item in columns)
            {
                foreach (var col in grid.Columns)
                {
                    if (col.Header.ToString() == item)
                    {
                        col.IsVisible = false;
                        // Stops at the first column with that header, so if two columns share a
                        // header only the first is hidden.
                        break;
                    }
                }
            }
        }

        public void OnNavigatingFrom(CancelEventArgs e)
        {
            // For example, hidden columns headed "Tax" and "Bonus" are stored as "Tax|Bonus".
            var noVisibleColumns = (from x in grid.Columns where x.IsVisible == false select x.Header.ToString()).ToList();
            Properties.Settings.Default.SalaryVisibleColumns = string.Join("|", noVisibleColumns);
            Properties.Settings.Default.Save();
        }

        public void OnNavigatedFrom()
        {
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private async void BtnLoad_Click(object sender, RoutedEventArgs e)
        {
            await ViewModel.Fill();
        }

        private async void btnExport_Click(object sender, RoutedEventArgs e)
        {
            // Waiting is set and cleared around the export through the two callbacks.
            await Export.Do(Dispatcher, grid, this,
                () => { ViewModel.Waiting = true; }, () => { ViewModel.Waiting = false; });
        }

        private void BtnSelectAll_Click(object sender, RoutedEventArgs e)
        {
            // The shown or hidden state set by these two buttons is saved when the user leaves the
            // page.
            foreach (var item in grid.Columns)
            {
                item.IsVisible = true;
            }
        }

        private void BtnDeselectAll_Click(object sender, RoutedEventArgs e)
        {
            foreach (var item in grid.Columns)
            {
                item.IsVisible = false;
            }
        }
    }
}
