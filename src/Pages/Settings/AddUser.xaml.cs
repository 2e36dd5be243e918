/*
 * Dialog for adding a user or editing an existing one. The parameterless constructor starts a new
 * user tied to the current company. The other constructor edits the given user and copies its
 * name, full name and phone into initUser so Cancel can put them back. OK saves the shared
 * Classes.User.UserDatabase, then sets one PermissionOfUser row per view-model permission and
 * saves again. The dialog closes with true only when both saves succeed.
 */
using FirstFloor.ModernUI.Windows.Controls;
using Google.Authenticator;
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace Salary.Pages.Settings
{
    /// <summary>
    /// Interaction logic for AddUser.xaml
    /// </summary>
    public partial class AddUser : ModernWindow
    {
        /// <summary>
        /// Holds only the three values copied by the edit constructor; btnCancel_Click restores
        /// them.
        /// </summary>
        Salary.Users initUser = new Salary.Users();
        bool IsAddingMode;
        Salary.Users _user;
        public AddUser()
        {
            InitializeComponent();
            // A new user belongs to the company in Classes.User.CompanyId.
            _user = new Salary.Users() { Company = Classes.User.CompanyId };
            IsAddingMode = true;
            this.Loaded += AddBuys_Loaded;
        }
        public AddUser(Salary.Users user)
        {
            InitializeComponent();
            _user = user;
           IsAddingMode = false;
            initUser.Phone = user.Phone;
            initUser.FullName = user.FullName;
            initUser.Username = user.Username;
            this.Loaded += AddBuys_Loaded;
        }
        private void AddBuys_Loaded(object sender, RoutedEventArgs e)
        {
            ViewModel.Fill(_user);
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            // Drops any pending grid cell edit before the user fields are restored.
            grid.CancelEdit();
            // Only edit mode restores values; user name, full name and phone go back to what they
            // were when the dialog opened, undoing typed changes to them.
            if (!IsAddingMode)
            {
                ViewModel.User.Username = initUser.Username;
                ViewModel.User.FullName = initUser.FullName;
                ViewModel.User.Phone = initUser.Phone;
            }
            
            Close();
        }

        private async void btnOK_Click(object sender, RoutedEventArgs e)
        {
            if (IsAddingMode)
            {
                // Only a new user is added to the context; in edit mode the user object is saved
                // as it is.
                Classes.User.UserDatabase.Users.Add(ViewModel.User);
            }

            var db = Classes.User.UserDatabase;
            ViewModel.Waiting = true;
            if (await Classes.DatabaseOperator.SaveDatabase(Classes.User.UserDatabase))
            {
                foreach (var p in ViewModel.Permissions)
                {
                    // Searches only the Local entries already loaded in the context. A permission
                    // row that is not loaded counts as missing, and a new row is added for it.
                    var item = db.PermissionOfUser.Local.FirstOrDefault(x =>
                        x.fkUserId == ViewModel.User.pkId && x.fkPermission == p.Id);
                    if (item != null)
                    {
                        item.IsActive = p.IsActive;
                    }
                    else
                    {
                        // Built after the first save, so the row uses ViewModel.User.pkId as it
                        // stands once the user has been saved.
                        item = new PermissionOfUser() { fkPermission=p.Id, fkUserId= ViewModel.User.pkId, IsActive= p.IsActive };
                        db.PermissionOfUser.Local.Add(item);
                    }
                }

                // If either save fails, the dialog stays open and Waiting is switched off below.
                if (await Classes.DatabaseOperator.SaveDatabase(Classes.User.UserDatabase))
                {
                    this.DialogResult = true;
                    this.Close();
                }
            }
            ViewModel.Waiting = false;
        }

        private void ButtonGenerateKey_Click(object sender, RoutedEventArgs e)
        {
            (string Key, string Formatted, ImageSource Image) result = Classes.User.AddGoogleAuthenticate(ViewModel.User);
            ViewModel.User.GoogleAutheticatorKey = result.Key;
            lblManualKey.Text = result.Formatted; 
            imgBarcode.Source = result.Image;

        }

        #region Events
        private void TextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Blocks any input that contains a non-digit, so "12" is accepted while "1a" is
            // rejected.
            var regex = new Regex("[^0-9]+");
            e.Handled = regex.IsMatch(e.Text);
        }
        #endregion

       
    }
}
