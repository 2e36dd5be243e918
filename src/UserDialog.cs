/*
 * Login window: when it loads it connects to the database, fills a company box and a user box, and
 * passes the chosen pair on to the password dialog. Loading runs on Loaded and again from the
 * retry button. It loads Users and tCompany into the shared User.UserDatabase context, then shows
 * either the form or the connection-error grid. Later changes of focus or company re-filter users
 * from the cached Local collections without a new query. A successful choice is saved to settings
 * and is preselected on the next start.
 */
using FirstFloor.ModernUI.Windows.Controls;
using Salary.Classes;
using System;
using System.Data.Entity;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using Telerik.Windows.Controls;

namespace Salary
{
    /// <summary>
    /// Interaction logic for UserDialog.xaml
    /// </summary>
    public partial class UserDialog : ModernWindow
    {
        /// <summary>
        /// Cleared after a failed-login alert so that releasing Enter does not try again at once;
        /// releasing any other key sets it back.
        /// </summary>
        private bool IsEnterKeyActive = true;

        public UserDialog()
        {
            InitializeComponent();
            // Shows the entry assembly's version number in the version label.
            lblVersion.Text = string.Format("نسخه نرم افزار: {0}", Assembly.GetEntryAssembly().GetName().Version);
            Loaded += UserDialog_Loaded;
        }

        private void UserDialog_Loaded(object sender, RoutedEventArgs e)
        {
            ConnectToDatabaseAsync();
        }

        /// <summary>
        /// Runs synchronously on the UI thread. Load pulls every Users and tCompany row into each
        /// set's Local collection, and the combo boxes then bind to it. Any exception shows the
        /// error grid instead. The finally hides the waiting indicator whether or not loading
        /// succeeded.
        /// </summary>
        private void ConnectToDatabaseAsync()
        {
            var s = new Classes.SplashScreen(this);
            s.Show("VALROLOR ERP SOFTWARE", "www.valrolor.example");
            try
            {
                // A new context replaces any earlier one, so a retry starts with empty caches.
                User.UserDatabase = new DatabaseEntities();
                s.UpdateStatus("Fetching Data ...");
                User.UserDatabase.Users.Load();
                User.UserDatabase.tCompany.Load();
                
                s.UpdateStatus("Loading ...");
                cmbCompany.ItemsSource = User.UserDatabase.tCompany.Local;
                // Selects the company whose Id is 2, or nothing if there is no such row, and locks
                // the box so the selection cannot change.
                cmbCompany.SelectedItem = User.UserDatabase.tCompany.Local.FirstOrDefault(x => x.Id == 2);
                cmbCompany.IsEnabled = false;
                         
                // Relies on the company chosen above; if none was found, FillUsers does nothing.
                FillUsers();
                s.Close();

                cmbUserName.Focus();
            }
            catch (Exception)
            {
                gridConnectionError.Visibility = Visibility.Visible;
                s.Close();
            }finally
            {
                waiting.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Lists only users whose Company equals the selected company's Id and preselects the one
        /// whose pkId was saved at the last entrance. Where is lazy, so the filter runs each time
        /// the box enumerates its source. With no company selected the box is left untouched.
        /// </summary>
        private void FillUsers()
        {
            var company = (cmbCompany.SelectedItem as tCompany)?.Id;
            if (company != null)
            {
                cmbUserName.ItemsSource = User.UserDatabase.Users.Local.Where(x => x.Company == company);
                cmbUserName.SelectedItem = User.UserDatabase.Users.Local.FirstOrDefault(x =>
                    x.Company == company && x.pkId == Properties.Settings.Default.SotfwareEntranceUsername);
            }
        }
        /// <summary>
        /// Needs both a user and a company. Otherwise it alerts and disables Enter until another
        /// key is released, so the same key cannot resubmit straight away.
        /// </summary>
        private void BtnEntrance_Click(object sender, RoutedEventArgs e)
        {
            var user = cmbUserName.SelectedItem as Users;
            var tempCompany = cmbCompany.SelectedItem as tCompany;
            if (user != null && tempCompany != null)
            {
                // Set before the try, so they stay assigned even if saving settings or opening the
                // next window throws.
                User.CurrentUser = user;
                User.CurrentCompany = tempCompany;
                var s = new Classes.SplashScreen(this);
                s.showWaitIndicator();
                try
                {
                    Properties.Settings.Default.SotfwareEntranceUsername = user.pkId;
                    Properties.Settings.Default.SotfwareEntranceCompany = tempCompany.Id;
                    // Persists the choice that FillUsers reads to preselect this user next time.
                    Properties.Settings.Default.Save();
                    var win = new PasswordDialog();
                    // The password dialog becomes the main window before this window closes.
                    Application.Current.MainWindow = win;
                    win.Show();
                    Close();
                }
                catch
                {
                }
                finally
                {
                    s.Close();
                }
            }
            else
            {
                IsEnterKeyActive = false;
                Alert.Show("نام کاربری یافت نشد", "ورود به برنامه", this);
            }
        }

        /// <summary>
        /// Enter submits only while IsEnterKeyActive is set; releasing any other key re-arms it.
        /// </summary>
        private void TxtUserName_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                if (IsEnterKeyActive)
                {
                    BtnEntrance_Click(null, null);
                }
            }
            else
            {
                IsEnterKeyActive = true;
            }
        }

        /// <summary>
        /// Returns the UI to its loading state and repeats the whole connection sequence with a new
        /// context.
        /// </summary>
        private void BtnRetry_Click(object sender, RoutedEventArgs e)
        {
            waiting.Visibility = Visibility.Visible;
            gridConnectionError.Visibility = Visibility.Collapsed;
            ConnectToDatabaseAsync();
        }

        private void txtUserName_GotFocus(object sender, RoutedEventArgs e)
        {
            // Switches keyboard input to US English before a name is typed and refreshes the user
            // list.
            InputLanguageManager.Current.CurrentInputLanguage = new CultureInfo("en-US");
            FillUsers();
        }

        private void txtCompany_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            FillUsers();
        }
    }
}
