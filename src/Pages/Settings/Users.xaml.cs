/*
 * A window that lists users from the shared user database context. Its view model is filled
 * asynchronously once the window has loaded. The new, edit and delete buttons each check the
 * AddUser permission first. Edit and delete take the target user from the clicked button's
 * CommandParameter.
 */
using FirstFloor.ModernUI.Windows.Controls;
using Salary.Classes;
using Salary.ViewModels.Settings;
using System;
using System.Windows;

namespace Salary.Pages.Settings
{
    /// <summary>
    /// Interaction logic for Users.xaml
    /// </summary>
    public partial class Users : DevExpress.Xpf.Core.ThemedWindow
    {
        public Users()
        {
            InitializeComponent();
            // The async fill runs on Loaded rather than in the constructor, which cannot await.
            Loaded += Users_Loaded;
        }

        private async void Users_Loaded(object sender, RoutedEventArgs e)
        {
            await ViewModel.FillData();
        }

        private void BtnNew_Click(object sender, RoutedEventArgs e)
        {
            if (Classes.User.GetPermission(Actions.AddUser, true))
            {
                AddUser window = new AddUser();
                window.ShowDialog();
            }
        }
        private void BtnEdit_Click(object sender, RoutedEventArgs e)
        {
            if (Classes.User.GetPermission(Actions.AddUser, true))
            {
                AddUser window = new AddUser((sender as System.Windows.Controls.Button).CommandParameter as Salary.Users);
                // The dialog edits the tracked entity in place, so a false result must roll back
                // the pending context changes.
                if (window.ShowDialog() == false)
                    UndoChangesHelper.UndoDbContext(Classes.User.UserDatabase);
            }
        }
        private async void BtnDelete_Click(object sender, RoutedEventArgs e)
        {
            if (Classes.User.GetPermission(Actions.AddUser, true))
                if (ModernDialog.ShowMessage("Are you sure to delete the user?", "Delete User", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    Salary.Users user = (sender as System.Windows.Controls.Button).CommandParameter as Salary.Users;
                    // Removing the entity from the Local collection marks it for deletion, and the
                    // save that follows commits it.
                    Classes.User.UserDatabase.Users.Local.Remove(user);
                    await DatabaseOperator.SaveDatabase(Classes.User.UserDatabase);
                }
        }

    }
}
