/*
 * Stock items page. Entry is cancelled without ViewStock permission, and each arrival reloads data
 * through ViewModel.FillData. Leaving is cancelled when ViewModel.Database has pending changes and
 * the user answers No. Saving requires EditStock permission and shows the waiting state around
 * DatabaseOperator.SaveDatabase. The sub-parts button opens EditParentItem modally on the same
 * database context.
 */
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using FirstFloor.ModernUI.Windows.Controls;
using Salary.Classes;
using Salary.Models.SepidarOnline;

namespace Salary.Pages.Stock
{
    public partial class StockItems : UserControl, IPageContent
    {
        string SearchString;

        public StockItems()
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
            await ViewModel.FillData();
        }

        public void OnNavigatingFrom(CancelEventArgs e)
        {
            // The confirmation appears only when the change tracker reports changes; with none,
            // leaving is never cancelled.
            if (ViewModel.Database.ChangeTracker.HasChanges() &&
                ModernDialog.ShowMessage("تغییرات ذخیره نشده است. آیا مایل به خروج هستید؟", "",
                    MessageBoxButton.YesNo) == MessageBoxResult.No)
            {
                e.Cancel = true;
            }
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

        private async void btnSave_Click(object sender, RoutedEventArgs e)
        {
            if (User.GetPermission(Actions.EditStock, true))
            {
                ViewModel.Waiting = true;
                await DatabaseOperator.SaveDatabase(ViewModel.Database);
                ViewModel.Waiting = false;
            }
        }

        private void BtnSelectSubParts_Click(object sender, RoutedEventArgs e)
        {
            // The row's tItem arrives through the button's CommandParameter.
            var part = (sender as Button).CommandParameter as tItem;

            Salary.Pages.Stock.EditParentItem window = new Salary.Pages.Stock.EditParentItem(ViewModel.Database, part);
            window.ShowDialog();          
        }
        #endregion

    }
}
