/*
 * Code-behind for a page that edits letter groups and recipients in a Telerik grid, backed by an
 * Entity Framework context held by the view model. Entry is blocked by a permission check, and
 * each visit clears the grid filters and reloads data. Pending context changes trigger a
 * confirmation before leaving or reloading. Deletes mark rows rather than removing them, and edits
 * persist only through the save button.
 */
using FirstFloor.ModernUI.Windows.Controls;
using Salary.Classes;
using Salary.Models;
using Salary.ViewModels.Letters;
using User = Salary.Classes.User;
using Sarir.Database;
using System.ComponentModel;
using System.Data.Entity;
using System.Globalization;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace Salary.Pages.Letters
{   /// <summary>
    /// Interaction logic for Recepiants.xaml
    /// </summary>
    public partial class Recepiants : UserControl, IPageContent
    {
        public Recepiants()
        {
            InitializeComponent();
        }
        public void OnNavigatingTo(CancelEventArgs e)
        {
            // Cancelling the event stops navigation into the page when the permission check fails.
            if (!User.CheckPermissionOfShowingLetters(1, true))
            {
                e.Cancel = true;
                return;
            }
        }

        public async Task OnNavigatedTo()
        {
            // Clearing filters first means each visit starts with an unfiltered grid.
            DatabaseOperator.ClearAllFilters(grid);
            await ViewModel.FillData();
        }

        public void OnNavigatingFrom(CancelEventArgs e)
        {
            // The prompt appears only when the context has pending changes, and answering No keeps
            // the user on the page with edits intact.
            if (ViewModel.DataBase.ChangeTracker.HasChanges())
                if (ModernDialog.ShowMessage("تغییرات ذخیره نشده است. آیا مایل به خروج هستید؟", "", MessageBoxButton.YesNo) == MessageBoxResult.No)
                    e.Cancel = true;
        }

        public void OnNavigatedFrom()
        {            
        }

        private async void BtnLoad_Click(object sender, RoutedEventArgs e)
        {
            // The reload runs only when nothing is pending or the user confirms discarding edits.
            if (ViewModel.DataBase.ChangeTracker.HasChanges())
                if (ModernDialog.ShowMessage("تغییرات ذخیره نشده است. آیا مایل به به روزرسانی هستید؟", "", MessageBoxButton.YesNo) == MessageBoxResult.No)
                    return;
            await ViewModel.FillData();
        }

        private async void BtnSave_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.Waiting = true;
            await DatabaseOperator.SaveDatabase(ViewModel.DataBase);
            ViewModel.Waiting = false;
        }

        private void grid_AddingNewDataItem(object sender, GridViewAddingNewEventArgs e)
        {
            // New rows are always Groups stamped with the current user's company, and focus goes
            // to the first column with Persian input.
            var newGroup = new Salary.Models.Groups();
            newGroup.Company = User.CompanyId;
            e.NewObject = newGroup;

            var ff = e.OwnerGridViewItemsControl;
            ff.CurrentColumn = ff.Columns[0];
            InputLanguageManager.Current.CurrentInputLanguage = new CultureInfo("fa-IR");
        }

        private void grid_Deleting(object sender, GridViewDeletingEventArgs e)
        {
            // The grid's own removal is always cancelled, and confirmed items are flagged
            // IsDeleted so the change stays pending until saved.
            e.Cancel = true;
            if (ModernDialog.ShowMessage("آیا از حذف ردیف مطمئن هستید?", "", MessageBoxButton.YesNo) == MessageBoxResult.No)
                return;
            foreach (var itm in e.Items)
            {
                if (itm is Groups)
                    (itm as Groups).IsDeleted = true;
                else if (itm is Salary.Models.Recepiants)
                    (itm as Salary.Models.Recepiants).IsDeleted = true;
            }
            (sender as RadGridView).Rebind();
        }

        private void RadGridView_Deleting(object sender, GridViewDeletingEventArgs e)
        {

        }

    }
}
