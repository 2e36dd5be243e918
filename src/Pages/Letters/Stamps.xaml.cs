/*
 * Page that lists letter stamps for users passing the level-1 letter-viewing check. All changes go
 * through the view model's shared context: add and edit dialogs receive it, and deletion marks a
 * stamp and saves. Leaving the page or reloading with unsaved changes needs confirmation.
 */
using FirstFloor.ModernUI.Windows.Controls;
using Salary.Classes;
using Salary.Models;
using Salary.ViewModels.Letters;
using User = Salary.Classes.User;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace Salary.Pages.Letters
{
    public partial class Stamps : IPageContent
    {
        public Stamps()
        {
            InitializeComponent();
        }

        public void OnNavigatingTo(System.ComponentModel.CancelEventArgs e)
        {
            if (!User.CheckPermissionOfShowingLetters(1))
            {
                e.Cancel = true;
            }
        }
        public async Task OnNavigatedTo()
        {
            // Filters are cleared before each reload so the full, fresh list shows.
            DatabaseOperator.ClearAllFilters(grid);
            await ViewModel.FillData();
        }

        public void OnNavigatingFrom(System.ComponentModel.CancelEventArgs e)
        {
            if (ViewModel.DataBase.ChangeTracker.HasChanges())
                if (ModernDialog.ShowMessage("تغییرات ذخیره نشده است. آیا مایل به خروج هستید؟", "", MessageBoxButton.YesNo) == MessageBoxResult.No)
                    e.Cancel = true;
        }
        public void OnNavigatedFrom()
        {
        }
        private async void BtnLoad_Click(object sender, RoutedEventArgs e)
        {
            if (ViewModel.DataBase.ChangeTracker.HasChanges())
            {
                if (ModernDialog.ShowMessage("تغییرات ذخیره نشده است. آیا مایل به به روزرسانی هستید؟", "", MessageBoxButton.YesNo) == MessageBoxResult.No)
                    return;
            }
            await ViewModel.FillData();
        }
        private async void BtnNew_Click(object sender, RoutedEventArgs e)
        {
            var window = new AddStamp(ViewModel.DataBase);
            if (window.ShowDialog() == true)
            {
                await ViewModel.FillData();
            }
        }

        private async void BtnEdit_Click(object sender, RoutedEventArgs e)
        {
            var stamp = (sender as Button).CommandParameter as Salary.Models.Stamps;
            var window = new AddStamp(ViewModel.DataBase, stamp);
            // A confirmed dialog reloads the list. Otherwise the context is rolled back,
            // discarding any edits the dialog made to the shared tracked stamp.
            if (window.ShowDialog() == true)
            {
                await ViewModel.FillData();
            }
            else
            {
                UndoChangesHelper.UndoDbContext(ViewModel.DataBase);
            }
        }

        private async void BtnDelete_Click(object sender, RoutedEventArgs e)
        {
            if (ModernDialog.ShowMessage("آیا از مهر مطمئن هستید؟", "حذف مهر", MessageBoxButton.YesNo) == MessageBoxResult.No)
                return;
            var stamp = (sender as Button).CommandParameter as Salary.Models.Stamps;
            // Soft delete: only the flag is set and saved; the list reloads after a successful
            // save.
            stamp.IsDeleted = true;
            if (await DatabaseOperator.SaveDatabase(ViewModel.DataBase))
            {
                await ViewModel.FillData();
            }
        }
    }
}
