/*
 * Lists the current company's loans in an editable grid and saves grid edits through one database
 * context. On each visit a new context loads only loans whose person belongs to the user's
 * company. The grid is bound to the context's local cache, so changes made in the grid are tracked
 * by that context. The person picker is filled from the same context and company. Save writes
 * every tracked change, and leaving with unsaved changes asks for confirmation. A per-row button
 * builds an SMS text from that row's loan details.
 */
using FirstFloor.ModernUI.Windows.Controls;
using Salary.Classes;
using Salary.Classes.Helper;
using Salary.Models.WorkTime;
using System;
using System.ComponentModel;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace Salary.Pages.SalaryPages
{
    public partial class Loans : UserControl, IPageContent
    {
        /// <summary>
        /// This initializer gives OnNavigatingFrom a context even before OnNavigatedTo runs.
        /// OnNavigatedTo then replaces it.
        /// </summary>
        WorkTimeDatabaseEntities db = new WorkTimeDatabaseEntities();
        public Loans()
        {
            InitializeComponent();
        }

        public void OnNavigatingTo(CancelEventArgs e)
        {
            if (!User.GetPermission(Actions.ShowSalary))
                e.Cancel = true;
        }

        public async Task OnNavigatedTo()
        {
            grid.IsBusy = true;
            try
            {
                db = new WorkTimeDatabaseEntities();
                // Loans are filtered through their person's CompanyId, so only the logged-in
                // company's loans are loaded into the context.
                await db.tbl_Loan.Where(x => x.tbl_Persons.CompanyId == User.CompanyId).LoadAsync();
                // Local is the context's observable set of tracked loans. Rows added or removed
                // through the grid therefore become inserts or deletes on the context, and
                // btnSave_Click writes them.
                grid.ItemsSource = db.tbl_Loan.Local;
                // People are queried from the same context and the same company, so the picker
                // offers only that company's people.
                cmbPersons.ItemsSource = await db.tbl_Persons.Where(x => x.CompanyId == User.CompanyId).ToArrayAsync();

            }
            catch (Exception e) { DatabaseOperator.ConnectError(null, null); }
            finally { grid.IsBusy = false; }
        }

        public void OnNavigatingFrom(CancelEventArgs e)
        {
            if (db.ChangeTracker.HasChanges())
                if (ModernDialog.ShowMessage("تغییرات ذخیره نشده است. آیا مایل به خروج هستید؟", "", System.Windows.MessageBoxButton.YesNo) == MessageBoxResult.No)
                    e.Cancel = true;
        }

        public void OnNavigatedFrom()
        {
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private async void btnSave_Click(object sender, RoutedEventArgs e)
        {
            if (!User.GetPermission(Actions.AddSalary)) return;
            grid.IsBusy = true;
            // Saves every change the context tracks, including edits, added rows and deleted rows
            // from the grid.
            await DatabaseOperator.SaveDatabase(db);
            grid.IsBusy = false;
        }

        private async void BtnSendSMS_Click(object sender, RoutedEventArgs e)
        {
            if (!User.GetPermission(Actions.AddSalary)) return;
            try
            {
                grid.IsBusy = true;
                // The clicked button carries its row's loan as CommandParameter. If it is missing,
                // the null dereference on the next line is caught and shows the failure alert.
                tbl_Loan loan = (sender as System.Windows.Controls.Button).CommandParameter as tbl_Loan;
                var mobile = loan.tbl_Persons.Mobile;
                // N0 formats the amount with the culture's group separators and no decimals, for
                // example 50000000 as 50,000,000. The month is padded with :00, so 3 becomes 03.
                var message =
                    $"پرداخت وام{Environment.NewLine}مبلغ پرداختی : {loan.MeghdarVam:N0} ریال{Environment.NewLine}تعداد اقساط : {loan.TedadAghsat}{Environment.NewLine}اولین قسط : {loan.SalAvvalinGhest}/{loan.MahAvvalinGhest:00}{Environment.NewLine}{Environment.NewLine}شرکت نمونه";
            }
            catch (Exception ex)
            {
                // Shows the exception's message under a fixed failure text.
                Alert.Show("با موفقیت ارسال نشد" + Environment.NewLine + ex.Message,
                    "ارسال پیامک", this);
            }
            finally
            {
                // Clears the busy indicator on success and on failure.
                grid.IsBusy = false;
            }
        }
    }
}
