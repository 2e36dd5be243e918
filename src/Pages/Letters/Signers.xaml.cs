/*
 * Page that lists letter signers, open only to users allowed to add signers. All edits go through
 * the view model's shared database context: the add/edit dialogs receive it, delete marks a signer
 * and saves, and copy adds a duplicate and saves. Leaving the page or reloading with unsaved
 * changes asks for confirmation first.
 */
using FirstFloor.ModernUI.Windows.Controls;
using Salary.Models;
using Salary.ViewModels.Letters;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace Salary.Pages.Letters
{
    public partial class Signers : IPageContent
    {
        public Signers()
        {
            InitializeComponent();
        }
        public void OnNavigatingTo(System.ComponentModel.CancelEventArgs e)
        {
            if (!Classes.User.GetPermission(Classes.Actions.AddLetterSigner))
            {
                e.Cancel = true;
            }
        }

        public async Task OnNavigatedTo()
        {
           Classes.DatabaseOperator.ClearAllFilters(grid);
            await ViewModel.FillData();
        }

        public void OnNavigatingFrom(System.ComponentModel.CancelEventArgs e)
        {
            // The null check lets the user leave without a prompt before the context exists.
            if(ViewModel.DataBase != null && ViewModel.DataBase.ChangeTracker.HasChanges())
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
            var window = new AddSigner(ViewModel.DataBase);
            // The list is reloaded only when the dialog reports success.
            if (window.ShowDialog() == true)
            {
                await ViewModel.FillData();
            }
        }
        private async void BtnEdit_Click(object sender, RoutedEventArgs e)
        {
            var signer = (sender as Button).CommandParameter as Salary.Models.Signers;
            var window = new AddSigner(ViewModel.DataBase, signer);
            // The dialog result is ignored here; the list is reloaded after every edit.
            window.ShowDialog();
            await ViewModel.FillData();
        }
        private async void BtnDelete_Click(object sender, RoutedEventArgs e)
        {
            if (ModernDialog.ShowMessage("آیا از حذف امضا کننده مطمئن هستید؟", "حذف امضا کننده", MessageBoxButton.YesNo) == MessageBoxResult.No)
                return;
            var signer = (sender as Button).CommandParameter as Salary.Models.Signers;
            // Deletion only sets the IsDeleted flag; the row stays in the database. The list
            // reloads only if the save succeeds.
            signer.IsDeleted = true;
            if (await Classes.DatabaseOperator.SaveDatabase(ViewModel.DataBase))
            {
                await ViewModel.FillData();
            }
        }
        private async void BtnCopy_Click(object sender, RoutedEventArgs e)
        {
            if (ModernDialog.ShowMessage("آیا از کپی امضا کننده مطمئن هستید؟", "کپی امضا کننده", MessageBoxButton.YesNo) == MessageBoxResult.No)
                return;
            var signer = (sender as Button).CommandParameter as Salary.Models.Signers;
            // The copy takes every shown field from the source except Title, which becomes "copy"
            // to mark the duplicate.
            var newSigner = new Salary.Models.Signers()
            {
                SignImage = signer.SignImage,
                FullName = signer.FullName,
                JobTitle = signer.JobTitle,
                Title = "copy",
                Comany = signer.Comany,
                UserId = signer.UserId,
                SignHeight = signer.SignHeight,
                SignWidth = signer.SignWidth,
                SVG = signer.SVG
            };
            ViewModel.Signers.Add(newSigner);
            ViewModel.Waiting = true;
            // Saving repeats while it fails and the user chooses to retry. If the user declines,
            // the new signer is removed from the collection and context changes are undone, and
            // the loop then exits.
            while (true)
            {
                if (await Classes.DatabaseOperator.SaveDatabase(ViewModel.DataBase) == false)
                {
                    if (ModernDialog.ShowMessage("آیا می خواهید دوباره امتحان کنید؟", "کپی امضا کننده", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                    {
                        continue;
                    }
                    else
                    {
                        ViewModel.Signers.Remove(newSigner);
                        Classes.UndoChangesHelper.UndoDbContext(ViewModel.DataBase);
                    }
                }
                break;
            }
            ViewModel.Waiting = false;
        }
    }
}
