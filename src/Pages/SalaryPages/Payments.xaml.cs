/*
 * Shows three grids of payment data: payments, demands and salary payments. Each grid is filled
 * through the view model and exported through the shared Export.Do, which toggles
 * ViewModel.IsBusy. The payments grid fills on navigation. The other two fill the first time their
 * tab is selected, tracked by two flags, and after that only through their Load buttons. The file
 * button turns the selected payment rows into PersonDept records and checks that they all share
 * one date. It then validates the accounts for the bank named by the button, fetches a client id
 * when that bank is Tejarat, asks for a folder and writes a bank-specific payment file there.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using FirstFloor.ModernUI.Windows.Controls;
using Salary.Classes;
using Salary.Classes.Database;
using Salary.Classes.Salaries;
using Salary.Models.WorkTime;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace Salary.Pages.SalaryPages
{
    public partial class Payments : UserControl, IPageContent
    {

        public Payments()
        {
            
            InitializeComponent();

        }

        /// <summary>
        /// Each flag is set once its tab's first fill finishes, so later tab switches do not reload
        /// that tab.
        /// </summary>
        private bool isDeptFilled = false;
        private bool isSalaryPaymentFilled = false;

        public void OnNavigatingTo(CancelEventArgs e)
        {
            if (!User.GetPermission(Actions.ShowSalary))
                e.Cancel = true;
        }

        public async Task OnNavigatedTo()
        {
            await ViewModel.FillPayments();
        }

        public void OnNavigatingFrom(CancelEventArgs e)
        {
        }

        public void OnNavigatedFrom()
        {
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private async void BtnLoad_Click(object sender, RoutedEventArgs e)
        {
            await ViewModel.FillPayments();
        }

        private async Task Export(RadGridView grid)
        {
            // The two callbacks set and clear ViewModel.IsBusy around the export.
            await Salary.Classes.Database.Export.Do(Dispatcher, grid, this,
                () => { ViewModel.IsBusy = true; }, () => { ViewModel.IsBusy = false; });
        }

        private async void btnExport_Click(object sender, RoutedEventArgs e)
        {
            await Export(grid);
        }

        private async void BtnGetFile_Click(object sender, RoutedEventArgs e)
        {
            if (!User.GetPermission(Actions.PaySalary)) return;

            if (grid.SelectedItems.Count == 0) return;

            // The first selected row's date is the reference the other rows are compared with.
            vPayments firstItem = grid.SelectedItems[0] as vPayments;

            // Only the calendar day is compared, because .Date drops the time of day. Date.Value
            // needs every selected row to have a date.
            if (!grid.SelectedItems.Cast<vPayments>().All(x => x.Date.Value.Date == firstItem.Date.Value.Date))
            {
                Alert.Show("تاریخ ردیف‌های انتخاب شده مشابه نیست", "", this);
                return;
            }

            List<PersonDept> persons = new List<PersonDept>();

            // Each selected row becomes one PersonDept with its amount, explanation, name, account
            // number and bank id.
            foreach (var item in grid.SelectedItems)
            {
                var model = item as vPayments;
                persons.Add(new PersonDept()
                {
                    TotalPayments = model.Amount,
                    Explain = model.Explain,
                    FullName = model.FullName,
                    BankAccount = model.AccountNo,
                    BankId = model.BankId,
                });
            }

            // The bank comes from the clicked button's CommandParameter, so that string must match
            // a PaymentBanks member name exactly ("Tejarat", "TejaratCD" or "Resalat").
            var bank = (PaymentBanks)Enum.Parse(typeof(PaymentBanks),
                (sender as Button).CommandParameter.ToString());

            string error;

            // Validates the collected accounts against the chosen bank, which reports its message
            // through error. On failure no file is written.
            if (!MakePaymentFile.CheckBankAccounts(persons, bank, out error))
            {
                Alert.Show(error, "", this);
                return;
            }

            // Stays empty for any bank but Tejarat, and only MakeTejarat receives it.
            string clientId = string.Empty;

            bool showSelectDlg = true;

            if (bank == PaymentBanks.Tejarat)
            {
                var db = new WorkTimeDatabaseEntities();
                ViewModel.IsBusy = true;
                // When Item1 is false the folder dialog is skipped, so no file is written. Item2
                // becomes the client id.
                var result = await MakePaymentFile.GetTejarkBankAccount(db);
                if (!result.Item1)
                {
                    showSelectDlg = false;
                }

                clientId = result.Item2;
                ViewModel.IsBusy = false;
            }

            if (showSelectDlg)
            {
                // A WinForms folder picker, disposed by the using block. Any result other than OK
                // writes nothing.
                using (var dialog = new System.Windows.Forms.FolderBrowserDialog())
                {
                    var result = dialog.ShowDialog();
                    if (result == System.Windows.Forms.DialogResult.OK)
                    {
                        if (bank == PaymentBanks.Tejarat)
                        {
                            MakePaymentFile.MakeTejarat(persons, dialog.SelectedPath, clientId);
                        }
                        else if (bank == PaymentBanks.TejaratCD)
                        {
                            MakePaymentFile.MakeTejaratCD(persons, dialog.SelectedPath);
                        }
                        else
                        {
                            // Any bank other than Tejarat and TejaratCD gets the file from
                            // MakeDatin.
                            MakePaymentFile.MakeDatin(persons, dialog.SelectedPath);
                        }
                    }
                }
            }
        }

        private async void BtnLoadDemands_Click(object sender, RoutedEventArgs e)
        {
            await ViewModel.FillDepts();
        }

        private async void btnExportDemands_Click(object sender, RoutedEventArgs e)
        {
            await Export(gridDemands);
        }

        private async void RadTabControl_PreviewSelectionChanged(object sender,
            Telerik.Windows.Controls.RadSelectionChangedEventArgs e)
        {
            // In PreviewSelectionChanged SelectedIndex may still hold the previously selected
            // tab, so the new tab is taken from the added item.
            var tabControl = sender as RadTabControl;
            // AddedItems[0] is the tab being selected. Index 1 is the demands tab and index 2 the
            // salary-payment tab; any other index loads nothing here.
            switch (tabControl.Items.IndexOf(e.AddedItems[0]))
            {
                case 1:
                    {
                        if (!isDeptFilled)
                        {
                            await ViewModel.FillDepts();
                            isDeptFilled = true;
                        }

                        break;
                    }

                case 2:
                    {
                        if (!isSalaryPaymentFilled)
                        {
                            await ViewModel.FillSalaryPayment();
                            isSalaryPaymentFilled = true;
                        }

                        break;
                    }
            }
        }

        private void Grid_ElementExportingToDocument(object sender,
            Telerik.Windows.Controls.GridViewElementExportingToDocumentEventArgs e)
        {
            // Per-element export formatting is handed to the shared aggregate export handler.
            Salary.Classes.Aggregates.Export.Grid_ElementExportingToDocument(sender, e);
        }

        private async void btnExportSalaryPayment_Click(object sender, RoutedEventArgs e)
        {
            await Export(gridSalaryPament);
        }

        private async void BtnLoadSalaryPayment_Click(object sender, RoutedEventArgs e)
        {
            await ViewModel.FillSalaryPayment();
        }
    }
}
