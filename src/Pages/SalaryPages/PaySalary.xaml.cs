/*
 * Confirms a salary payout over PersonDept rows, either passed in by the caller or loaded by the
 * view model once the window has loaded. OK checks the AddSalary permission, validates every row,
 * then returns true with the bank chosen by the pressed button, while Cancel returns false. Other
 * buttons fill a row's amount or copy an explanation to all rows, then commit and rebind the grid.
 */
using FirstFloor.ModernUI.Windows.Controls;
using Salary.Classes;
using Salary.Classes.Salaries;
using Salary.Models.WorkTime;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace Salary.Pages.SalaryPages
{
    /// <summary>
    /// Interaction logic for PaySalary.xaml
    /// </summary>
    public partial class PaySalary : ModernWindow
    {
        public ObservableCollection<PersonDept> Depts
        {
            get { return viewModel.Depts; }
        }

        public PaymentBanks PaymentBank { get; set; }

        public PaySalary(ObservableCollection<PersonDept> dept = null)
        {
            InitializeComponent();
            // Data is loaded only when the caller supplies no rows; a supplied collection is used
            // as is.
            if (dept == null)
                Loaded += PaySalary_Loaded;
            else
                viewModel.Depts = dept;
        }


        async void PaySalary_Loaded(object sender, RoutedEventArgs e)
        {
            await viewModel.FillData();
        }

        private void BtnOK_OnClick(object sender, RoutedEventArgs e)
        {
            if (User.GetPermission(Actions.AddSalary, true))
            {
                // Stops at the first invalid row: a missing amount, an amount of zero or less, or
                // an empty bank account each show an alert and keep the window open.
                foreach (PersonDept dept in Depts)
                {
                    if (dept.TotalPayments == null)
                    {
                        Alert.Show("یکی از ردیف ها مبلغ ندارد", "", this);
                        return;
                    }
                    if (dept.TotalPayments.Value <= 0)
                    {
                        Alert.Show("مبلغ یکی از ردیف ها صحیح نیست", "", this);
                        return;
                    }

                    if (string.IsNullOrEmpty(dept.BankAccount))
                    {
                        Alert.Show("برای " + dept.FullName + " شماره حسابی تعریف نشده است", "", this);
                        return;
                    }
                }

                DialogResult = true;
                // CommandParameter must name a PaymentBanks member; Enum.Parse throws otherwise.
                PaymentBank = (PaymentBanks)System.Enum.Parse(typeof(PaymentBanks), (sender as Button).CommandParameter.ToString());

                Close();
            }
        }

        private void BtnCancel_OnClick(object sender, RoutedEventArgs e)
        {
            DialogResult = false;

            Close();
        }

        private void BtnFill_Click(object sender, RoutedEventArgs e)
        {
            if (User.GetPermission(Actions.AddSalary, true))
            {
                var dept = (sender as Button).CommandParameter as PersonDept;
                // Sets the payment to the row's full Dept amount; the commit and rebind refresh
                // the grid.
                dept.TotalPayments = dept.Dept;
                grid.CommitEdit();
                grid.Rebind();
            }
        }

        private void BtnExplainForAll_Click(object sender, RoutedEventArgs e)
        {
            // Takes the first row with a non-blank Explain, copies it to every row and stops; when
            // no row has one, nothing changes.
            foreach (var d in Depts)
                if (!string.IsNullOrWhiteSpace(d.Explain))
                {
                    foreach (var dept in Depts)
                        dept.Explain = d.Explain;
                    grid.CommitEdit();
                    grid.Rebind();
                    break;
                }
        }
    }
}
