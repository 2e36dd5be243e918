/*
 * Gates entry to the application behind a one-time code for the user already chosen in
 * User.CurrentUser, counting wrong codes in persisted settings and locking entry for an hour after
 * three of them. A successful code starts the global hotkey, opens MainWindow behind a splash
 * screen, and loads the company's SMS key, message templates, permissions, user variables and
 * minimum daily wage. The dialog closes only after all of that finishes and MainWindow has raised
 * Loaded. Pressing Enter in the text box runs the same handler as the button, and IsEnterKeyActive
 * stops a repeated Enter from resubmitting a rejected code.
 */
using Salary.Classes;
using System;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace Salary
{
    /// <summary>
    /// Interaction logic for PasswordDialog.xaml
    /// </summary>
    public partial class PasswordDialog
    {
        /// <summary>
        /// Cleared after a wrong code so Enter does nothing until some other key is released, which
        /// sets it back to true.
        /// </summary>
        private bool IsEnterKeyActive = true;
        private string CompanyName;
        /// <summary>
        /// Reads User.CurrentUser.Username, so a current user must already be set before this
        /// dialog is built.
        /// </summary>
        public PasswordDialog()
        {
            InitializeComponent();
            lblUserName.Text = User.CurrentUser.Username;
            txtPassword.Focus();
        }

        /// <summary>
        /// Runs four steps in order: the lock check, verification, then either the login load or a
        /// failure count. Settings are saved after every change to the counter, so the lock
        /// outlasts a restart.
        /// </summary>
        private async void BtnEntrance_Click(object sender, RoutedEventArgs e)
        {
            // Stays 0 if reading the settings throws, and 0 counts as inside the lock hour.
            // Example: the third failure at 10:00 and a retry at 10:40 give 0.67, so entry is
            // refused; a retry at 11:05 gives 1.08, so the counter is reset.
            double LastHoursLogin = 0;
            try
            {
                LastHoursLogin = (DateTime.Now - Properties.Settings.Default.LastWrongPassword).TotalHours;
            }
            catch
            {
            }

            // Checked before the code is verified, so a locked account can't be tested even with
            // the right code.
            if (Properties.Settings.Default.NoWrongPasswords >= 3)
            {
                if (LastHoursLogin < 1)
                {
                    Alert.Show("حساب شما قفل می\u200Cباشد", "ورود به برنامه", this);
                    return;
                }

                // The hour has passed, so counting starts over and the next wrong code counts as
                // the first.
                Properties.Settings.Default.NoWrongPasswords = 0;
                Properties.Settings.Default.Save();
            }

            // Item1 reports a match. When Item1 is false, a false Item2 means the input had the
            // wrong form and a true Item2 means a wrong code.
            var verificationResult = User.Verify(User.CurrentUser.GoogleAutheticatorKey, txtPassword.Text);

            if (verificationResult.Item1)
            {
                // The hotkey is registered only after a successful check.
                App.Instance.StartGlobalHotKey();

                Properties.Settings.Default.NoWrongPasswords = 0;
                Properties.Settings.Default.Save();

                // The splash is owned by this dialog and shows while MainWindow is built and the
                // data loads.
                var splash = new Classes.SplashScreen(this);
                splash.showWaitIndicator(null);

                waitingPanel.IsActive = true;

                var mainWindow = new MainWindow();

                // Completes when MainWindow raises Loaded, so WhenAll below also waits for the
                // window to be ready.
                var tcs = new TaskCompletionSource<bool>();

                mainWindow.Loaded += (s, ee) => tcs.SetResult(true);

                // MainWindow is pointed at the new window before this dialog closes. Under
                // OnMainWindowClose shutdown, closing the current main window would end the app.
                Application.Current.MainWindow = mainWindow;

                mainWindow.Show();

                var user = User.CurrentUser;

                var company = User.CurrentCompany;

                // Started now and awaited later, so this query on its own new context runs
                // alongside the loads below. SingleAsync throws unless the query returns exactly
                // one row.
                var smsKeyTask = new DatabaseEntities().Database.SqlQuery<string>($"select cfg.fGetSMSKey({company.Id})").SingleAsync();

                // These three loads on User.UserDatabase are awaited one after another because
                // they share one context.
                await User.UserDatabase.tMelliPayamak
                    .Where(x => x.CompanyId == company.Id)
                    .LoadAsync();

                await User.UserDatabase.PermissionOfUser.LoadAsync();
                await User.UserDatabase.UserPermissions.LoadAsync();

                // Runs concurrently. Only the first task uses User.UserDatabase, and the others
                // get their own new contexts.
                var tasks = new Task[]
                {
                    User.UserDatabase.UserVariables.Where(x => x.UserId == user.pkId).LoadAsync(),
                    User.SetMinDailyWageFromDb(new WorkTimeDatabaseEntities(), company.Id),
                    smsKeyTask,
                    tcs.Task
                };

                await Task.WhenAll(tasks);

                // smsKeyTask has already completed, so reading Result doesn't block here.
                DatabaseOperator.SMSKey = smsKeyTask.Result;
                
                splash.Close();
                Close();
            }

            else if (!verificationResult.Item2)
            {
                // A badly formed code is rejected without counting as a failed attempt.
                Alert.Show("باید شش رقم برای کلمه عبور وارد کنید", "ورود به برنامه", this);
            }

            else if (!string.IsNullOrEmpty(txtPassword.Text))
            {
                // A non-empty wrong code increments the persisted counter. The counter only takes
                // the values 1 to 3, because at 3 the lock check above either returns or resets
                // it.
                IsEnterKeyActive = false;
                Properties.Settings.Default.NoWrongPasswords++;
                Properties.Settings.Default.Save();

                // At 1 the plain message shows. At 2 the message warns that one more wrong code
                // locks the account. At 3 the time is recorded and the lock is announced.
                if (Properties.Settings.Default.NoWrongPasswords == 2)
                {
                    Alert.Show("کلمه عبور صحیح نمی باشد" + Environment.NewLine +
                        "در صورتی که یک بار دیگر رمز را اشتباه وارد کنید حساب شما به مدت یک ساعت قفل می\u200Cشود", "ورود به برنامه", this);
                }
                else if (Properties.Settings.Default.NoWrongPasswords == 3)
                {
                    // Only the third failure is timestamped, so the lock hour is measured from
                    // that failure.
                    Properties.Settings.Default.LastWrongPassword = DateTime.Now;
                    Properties.Settings.Default.Save();
                    Alert.Show("کلمه عبور صحیح نمی باشد" + Environment.NewLine + "حساب شما به مدت یک ساعت قفل شد", "ورود به برنامه", this);
                }
                else
                {
                    Alert.Show("کلمه عبور صحیح نمی باشد", "ورود به برنامه", this);
                }

            }

            else
            {
                // An empty code is neither verified against the counter nor counted.
                Alert.Show("کلمه عبور را وارد کنید", "ورود به برنامه", this);
            }
        }

        /// <summary>
        /// Releasing Return submits with null arguments, which the click handler never reads.
        /// Releasing any other key re-enables Enter.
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
        /// Makes UserDialog the main window before closing this one, as the successful login does
        /// for MainWindow.
        /// </summary>
        private void BtnSwitchUser_Click(object sender, RoutedEventArgs e)
        {
            var userDialog = new UserDialog();
            Application.Current.MainWindow = userDialog;
            userDialog.Show();
            Close();
        }
    }
}
