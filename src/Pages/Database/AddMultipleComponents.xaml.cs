/*
 * Collects a batch of component serials, one per line, plus a component type, and hands them back
 * to the caller through the view model once they pass checks. On load, the type combo box is
 * filled with types whose main category belongs to the current user's company. OK rejects any
 * serial that already exists for that company and also requires a type. Only when both checks pass
 * is DialogResult set to true and the split lines stored in ViewModel.SerialsList for the caller
 * to read.
 */
using Salary.Classes;
using Salary.ViewModels.Database;
using System;
using System.Data.Entity;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace Salary.Pages.Database
{
    /// <summary>
    /// Interaction logic for AddMultipleComponents.xaml
    /// </summary>
    public partial class AddMultipleComponents
    {
        /// <summary>
        /// Context supplied by the caller; both the type lookup and the duplicate-serial check
        /// query it.
        /// </summary>
        DatabaseEntities db;
        public AddMultipleComponents(DatabaseEntities database)
        {
            InitializeComponent();
            db = database;
            Loaded += AddMultipleComponents_Loaded;
        }

        private async void AddMultipleComponents_Loaded(object sender, RoutedEventArgs e)
        {
            await InitAsync();
        }

        private async Task InitAsync()
        {
            try
            {
                // Waiting is cleared in finally whether the query succeeds or fails, and any
                // failure is reported as a connection error.
                ViewModel.Waiting = true;
                cmbType.ItemsSource = await db.type.Where(x => x.TypeMainCategory.CompanyId == User.CompanyId).ToArrayAsync();
                DefaultDate.Focus();
            }
            catch
            {
                DatabaseOperator.ConnectError();
            }
            finally
            {
                ViewModel.Waiting = false;
            }
        }
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                ViewModel.Waiting = true;
                var serials = ViewModel.Serials.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < serials.Count(); i++)
                {
                    var s = serials[i];
                    // One synchronous database count runs per serial; the first serial already
                    // stored for this company stops the whole batch and nothing is returned.
                    if (db.Component.Count(x => x.Serial == s && x.CompanyId == User.CompanyId) != 0)
                    {
                        Alert.Show($"سریال خط {i + 1} تکراری است", "افزودن دستگاه", this);
                        ViewModel.Waiting = false;
                        return;
                    }
                    
                }

                if (!ViewModel.CompoentTypeId.HasValue)
                {
                    Alert.Show("نوع کالا خالی است", "افزودن دستگاه", this);
                    ViewModel.Waiting = false; 
                    return;
                }
                DialogResult = true;
                ViewModel.SerialsList = serials;
                Close();
            }
            catch(Exception ex)
            {
                Alert.Show(ex.Message, "افزودن دستگاه", this);
            }
            finally
            {
                ViewModel.Waiting = false;
            }
        }

        /// <summary>
        /// Switches the keyboard to US English when the type box gets focus, and to Persian when
        /// the explanation box does.
        /// </summary>
        private void CmbType_GotFocus(object sender, RoutedEventArgs e)
        {
            InputLanguageManager.Current.CurrentInputLanguage = new CultureInfo("en-US");
        }

        private void Expalin_GotFocus(object sender, RoutedEventArgs e)
        {
            InputLanguageManager.Current.CurrentInputLanguage = new CultureInfo("fa-IR");
        }
    }
}
