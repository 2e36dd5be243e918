/*
 * A dialog that adds a new customer or edits an existing one inside a context supplied by the
 * caller. Either constructor sets the bound customer and hooks Loaded. InitAsync then loads lookup
 * tables and fills the combo boxes. Sub-grids for addresses and account numbers edit collections
 * that hang off the customer. Deletions from those grids are removed straight from the shared
 * context. OK adds the customer when in adding mode and saves the context, closing with
 * DialogResult true only on success.
 */
using System;
using FirstFloor.ModernUI.Windows.Controls;
using System.Windows;
using System.Windows.Input;
using Salary.Classes;
using System.Threading.Tasks;
using System.Linq;
using Salary.Classes.Database;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Data;
using Salary.ViewModels.Database;
using System.Data.Entity;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using System.Globalization;
using System.Security.Cryptography;

namespace Salary.Pages.Database
{
    /// <summary>
    /// Interaction logic for AddCustomer.xaml
    /// </summary>
    public partial class AddCustomer : ModernWindow
    {
        /// <summary>
        /// Owned by the caller. Additions and removals made here sit in the caller's context until
        /// a save succeeds.
        /// </summary>
        DatabaseEntities db;
        /// <summary>
        /// True only when built without an existing customer.
        /// </summary>
        bool IsAddingMode;
        /// <summary>
        /// Stops a second Add of the same customer when the first save failed and OK is pressed
        /// again.
        /// </summary>
        bool IsAdded;
        public AddCustomer(DatabaseEntities database)
        {
            InitializeComponent();
            IsAddingMode = true;
            db = database;
            // A new customer is stamped with the logged-in user's company.
            ViewModel.Customer = new customers() { MasterComanyId = Classes.User.CompanyId };
            Loaded += AddCustomer_Loaded;
        }

        async void AddCustomer_Loaded(object sender, RoutedEventArgs e)
        {
            await InitAsync();
            txtCustomerNo.Focus();
        }

        /// <summary>
        /// Edit-mode constructor. IsAddingMode stays false, so OK only saves changes.
        /// </summary>
        public AddCustomer(DatabaseEntities database, customers customer)
        {
            InitializeComponent();
            db = database;
            ViewModel.Customer = customer;
            Loaded += AddCustomer_Loaded;
        }
        private async Task InitAsync()
        {
            try
            {
                ViewModel.Waiting = true;
                // The lookups are loaded into each set's Local cache. Countries.Local then backs
                // both the formal-country combo and every address row's country combo.
                await db.Countries.LoadAsync();
                await db.Ostan.LoadAsync();
                await db.Shahrestan.LoadAsync();
                ICollection<Addresses> addresses = null;
                // The address collection is read on a worker thread. The null-conditional leaves
                // it null when there is no customer.
                await Task.Run(new Action(() =>
                {
                    addresses = ViewModel.Customer?.Addresses;
                }));
                this.cmbDefaultAddressIndex.ItemsSource = addresses;
                cmbFkCustomerStatusID.ItemsSource = await db.tbl_CustomerStatus.ToListAsync();
                cmbFkCustomerTypeID.ItemsSource = await db.tbl_CustomerType.ToListAsync();
                cmbPaymentHistory.ItemsSource = await db.CustomersPaymentHistory.ToListAsync();
                cmbCountiesFormal.ItemsSource = db.Countries.Local;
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
        /// <summary>
        /// Each address details row gets its own combo, so the shared country list is attached as
        /// the row is loaded.
        /// </summary>
        private void grid_LoadingRowDetails(object sender, GridViewRowDetailsEventArgs e)
        {
            Telerik.Windows.Controls.RadComboBox cmb = e.DetailsElement.FindName("cmbCounties") as Telerik.Windows.Controls.RadComboBox;
            cmb.ItemsSource = db.Countries.Local;
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }

        private async void btnOK_Click_1(object sender, RoutedEventArgs e)
        {
            ViewModel.Waiting = true;
            if (IsAddingMode && !IsAdded)
            {
                // A blank or whitespace-only password is replaced with a random six-digit number.
                if (string.IsNullOrEmpty(ViewModel.Customer.TelegramBotPassword) || (ViewModel.Customer.TelegramBotPassword.Trim() == string.Empty))
                {
                    ViewModel.Customer.TelegramBotPassword = SecureNext(100000, 999999).ToString();
                }

                db.customers.Add(ViewModel.Customer);
                IsAdded = true;
            }
            if (await DatabaseOperator.SaveDatabase(db))
            {

                DialogResult = true;
                Close();
            }
            ViewModel.Waiting = false;
        }

        /// <summary>
        /// Returns a cryptographically random int in [minValue, maxValue). Values at or above limit
        /// are rejected and drawn again, so the modulo below does not favour low results.
        /// </summary>
        private static int SecureNext(int minValue, int maxValue)
        {
            uint range = (uint)(maxValue - minValue);
            // limit is the largest multiple of range not above uint.MaxValue. For 100000 and
            // 999999, range is 899999, so every remainder 0..899998 is equally likely below limit.
            uint limit = uint.MaxValue - uint.MaxValue % range;
            byte[] buffer = new byte[4];
            uint value;
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
            {
                do
                {
                    rng.GetBytes(buffer);
                    value = BitConverter.ToUInt32(buffer, 0);
                } while (value >= limit);
            }
            // maxValue is exclusive: with 100000 and 999999 the result lies in 100000..999998.
            return (int)(minValue + value % range);
        }

        /// <summary>
        /// A new row starts in the first column, and the keyboard switches to Persian (fa-IR).
        /// </summary>
        private void grid_AddingNewDataItem(object sender, GridViewAddingNewEventArgs e)
        {
            var a = e.OwnerGridViewItemsControl;
            a.CurrentColumn = a.Columns[0];
            System.Windows.Input.InputLanguageManager.Current.CurrentInputLanguage = new System.Globalization.CultureInfo("fa-IR");
        }

        private void btnBank_Click(object sender, RoutedEventArgs e)
        {
            FillAccountText(sender, Properties.Settings.Default.BankExample);
        }

        private void btnPaya_Click(object sender, RoutedEventArgs e)
        {
            FillAccountText(sender, Properties.Settings.Default.PayaExample);
        }

        private void btnSahab_Click(object sender, RoutedEventArgs e)
        {
            FillAccountText(sender, Properties.Settings.Default.ShahabExample);
        }

        /// <summary>
        /// Outside edit mode, the text goes to the account bound to the clicked button. During an
        /// edit, the edit is committed first and the text goes to the last item, on the expectation
        /// that the row just edited is last. Rebind refreshes the displayed cells.
        /// </summary>
        private void FillAccountText(object sender, string text)
        {
            if (gridAccountNumbers.RowInEditMode is null)
            {
                ((sender as Button).CommandParameter as AccountNumbers).Text = text;
                gridAccountNumbers.Rebind();
            }
            else
            {
                gridAccountNumbers.CommitEdit();
                AccountNumbers a = gridAccountNumbers.Items[gridAccountNumbers.Items.Count - 1] as AccountNumbers;
                a.Text = text;
                gridAccountNumbers.Rebind();
                gridAccountNumbers.SelectedItem = a;
            }

        }

        private void AddressGrid_Deleting(object sender, GridViewDeletingEventArgs e)
        {
            // Answering No cancels the grid deletion, so the rows stay.
            if (ModernDialog.ShowMessage("آیا از حذف آدرس مطمئن هستید?", "مشتری", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                foreach (var item in e.Items)
                {
                    try
                    {
                        // Remove marks the address deleted in the shared context, and it is
                        // persisted on the next save. A failure on one item is ignored so the rest
                        // are still removed.
                        db.Addresses.Remove(item as Addresses);
                    }
                    catch { }
                }
            }
            else
            {
                e.Cancel = true;
            }
        }

        private void gridAccountNumbers_Deleting(object sender, GridViewDeletingEventArgs e)
        {
            if (ModernDialog.ShowMessage("آیا از حذف شماره حساب مطمئن هستید?", "مشتری", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                foreach (var item in e.Items)
                {
                    try
                    {
                        // Same pattern as address deletion: removed from the context, persisted on
                        // save, failures ignored.
                        db.AccountNumbers.Remove(item as AccountNumbers);
                    }
                    catch { }
                }
            }
            else
            {
                e.Cancel = true;
            }
        }
    }
}
