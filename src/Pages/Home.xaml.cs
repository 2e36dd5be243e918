/*
 * Login page that holds the user until a valid user name and authenticator code are entered. On
 * arrival it switches keyboard input to English and hides the connection error panel.
 * OnNavigatingFrom cancels every navigation away while canNavigate is false. The entrance button,
 * or Enter in the password box, looks the user up in db and checks the typed code with
 * User.Verify. Only a successful check opens the way to the customers page. The retry button runs
 * FillData again.
 */
using FirstFloor.ModernUI.Windows;
using FirstFloor.ModernUI.Windows.Controls;
using FirstFloor.ModernUI.Windows.Navigation;
using Salary.Classes;
using System;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Newtonsoft.Json.Linq;
using Salary.Models.SepidarOnline;

namespace Salary.Pages
{
    /// <summary>
    /// Interaction logic for Home.xaml
    /// </summary>
    public partial class Home : UserControl, FirstFloor.ModernUI.Windows.IContent
    {
        /// <summary>
        /// Starts false and is set to true only after a successful login; once true it stays true,
        /// so later navigation away from the page is no longer blocked.
        /// </summary>
        bool canNavigate = false;
        /// <summary>
        /// One context is kept for the page's lifetime, and every login attempt queries Users
        /// through it.
        /// </summary>
        DatabaseEntities db = new DatabaseEntities();

        public Home()
        {
            InitializeComponent();

            lblVersion.Text = "نسخه نرم افزار: " + Assembly.GetEntryAssembly().GetName().Version.ToString();
        }

        #region IContent
        
        public void OnFragmentNavigation(FragmentNavigationEventArgs e)
        {
        }

        public void OnNavigatedFrom(NavigationEventArgs e)
        {
        }

        public void OnNavigatedTo(NavigationEventArgs e)
        {
            // Switches input to the English layout so the user name and code are typed with it
            // rather than with the current layout.
            InputLanguageManager.Current.CurrentInputLanguage = new System.Globalization.CultureInfo("en-US");

            showUserField();

        }
        private void showUserField()
        {
            gridConnectionError.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Hides the error panel and focuses the user name box; if any step throws, the connection
        /// error panel is shown again and the waiting indicator is turned off.
        /// </summary>
        private async Task FillData()
        {
            try
            {
                waitingPanel.IsActive = true;
                gridConnectionError.Visibility = Visibility.Hidden;
                txtUserName.Focus();
                waitingPanel.IsActive = false;
            }
            catch (System.Exception)
            {
                gridConnectionError.Visibility = Visibility.Visible;
                waitingPanel.IsActive = false;
                return;
            }
        }

        public void OnNavigatingFrom(NavigatingCancelEventArgs e)
        {
            e.Cancel = !canNavigate;
        }
        #endregion

        #region Events
        private void btnExpandirMenu_Click(object sender, RoutedEventArgs e)
        {
            
        }

        /// <summary>
        /// Checks the user name and its authenticator code, then sets canNavigate before
        /// navigating, or OnNavigatingFrom would cancel the move to the customers page.
        /// </summary>
        private void btnEntrance_Click(object sender, RoutedEventArgs e)
        {
            var user = db.Users.FirstOrDefault(x => x.Username == txtUserName.Text);
            // Item1 of the tuple returned by User.Verify is the pass/fail flag; an unknown user
            // name and a failed check end in the same alert and leave canNavigate false.
            if (user == null || !User.Verify(user.GoogleAutheticatorKey, txtPassword.Password).Item1)
            {
                Alert.Show("نام کاربری یا کلمه عبور صحیح نمی باشد", "ورود به برنامه", this);
                return;
            }
            canNavigate = true;
            FirstFloor.ModernUI.Windows.Navigation.LinkCommands.NavigateLink.Execute("/Pages/Database/Customers.xaml", null);
        }

        private void btnChangePassword_Click(object sender, RoutedEventArgs e)
        {
          
        }

        private void txtPassword_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // Passing nulls works because btnEntrance_Click reads neither its sender nor its
                // event args.
                btnEntrance_Click(null, null);
            }
        }

        private async void btnRetry_Click(object sender, RoutedEventArgs e)
        {
            await FillData();
        }
        #endregion

      
    }
}
