/*
 * Shows a dialog for adding or editing a salary record. The constructor gives the ViewModel the
 * database and the adding flag, and keeps the record until the dialog has loaded. On load, the
 * record goes to the ViewModel, its data is filled, and totals are computed. Input changes
 * recompute the totals. The two buttons either calculate work times on a background thread or fill
 * salary values. Closing asks for confirmation first.
 */
using FirstFloor.ModernUI.Windows.Controls;
using Salary.Classes;
using Salary.ViewModels;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows;
using Telerik.Windows.Controls;

namespace Salary.Pages
{
    /// <summary>
    /// Interaction logic for AddEditSalary.xaml
    /// </summary>
    public partial class AddEditSalary : ModernDialog
    {
        /// <summary>
        /// Kept here by the constructor and given to the ViewModel only in the Loaded handler.
        /// </summary>
        tbl_Salaries _salary;
        public AddEditSalary(WorkTimeDatabaseEntities db, tbl_Salaries salary, bool adding = false)
        {
            InitializeComponent();
            ViewModel.Database = db;
            ViewModel.InAdding = adding;
            _salary = salary;
            Loaded += AddEditSalary_Loaded;
            Closed += AddEditSalary_Closed;
            Closing += AddEditSalary_Closing;
            this.Buttons = new Button[] { this.OkButton, this.CancelButton };
            this.OkButton.Content = "تایید";
            this.CancelButton.Content = "لغو";
        }
        private async void AddEditSalary_Loaded(object sender, RoutedEventArgs e)
        {
            ViewModel.Salary = _salary;
            // FillData is awaited before CalculateTotals, so the totals are computed from the
            // loaded data.
            await ViewModel.FillData();
            ViewModel.CalculateTotals(null);
            ViewModel.AddSalaryPropertyChanged(true);
        }

        private void AddEditSalary_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Answering No sets e.Cancel, so the dialog stays open.
            if (ModernDialog.ShowMessage("آیا از خروج از صفحه مطمئن هستید؟", "حقوق", MessageBoxButton.YesNo) == MessageBoxResult.No)
            {
                e.Cancel = true;
            }
            ViewModel.AddSalaryPropertyChanged(false);
        }

        private void AddEditSalary_Closed(object sender, EventArgs e)
        {
        }

        private void InputsChanged(object sender, RadRoutedEventArgs e)
        {
            ViewModel.CalculateTotals(null, true);
        }

        private async void btnCalculate_Click(object sender, RoutedEventArgs e)
        {
            // Task.Run moves CalculateWorkTimes off the UI thread so the dialog stays responsive
            // while it runs.
            await Task.Run(() => ViewModel.CalculateWorkTimes());
        }

        private async void btnFill_Click(object sender, RoutedEventArgs e)
        {
            await ViewModel.FillSalaryValues();
        }
    }
}
