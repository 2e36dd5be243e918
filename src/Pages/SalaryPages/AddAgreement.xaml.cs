/*
 * Creates or edits an agreement through a context the caller passes in, so changes to an existing
 * agreement are tracked by that caller's context. The first constructor builds a new active
 * agreement, and the second edits the one it is given. On load, the principal combo is filled with
 * the current company's principals. OK saves the shared context and closes with a true result only
 * if the save succeeds.
 */
using FirstFloor.ModernUI.Windows.Controls;
using Salary.Classes;
using System;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace Salary.Pages.SalaryPages
{
    /// <summary>
    /// Interaction logic for AddAgreement.xaml
    /// </summary>
    public partial class AddAgreement : ModernWindow
    {
        /// <summary>
        /// True only when the first constructor created a new agreement. The editing constructor
        /// leaves it false, so OnOK saves the changes without adding the entity again.
        /// </summary>
        bool IsAddingMode;

        WorkTimeDatabaseEntities Database;
        public AddAgreement(WorkTimeDatabaseEntities db)
        {
            InitializeComponent();
            IsAddingMode = true;
            Database = db;
            // The new agreement starts active, with the current company's id, formal name and
            // insurance address already filled in.
            ViewModel.Agreement = new tAgreements() { IsActive = true, CompanyId = User.CompanyId,
                CompanyName = User.CurrentCompany.FormalName, CompanyAddress= User.CurrentCompany.Insurance_Address};
            Loaded += Windows_Loaded;
        }
        async private Task InitAsync()
        {
            try
            {
                ViewModel.Waiting = true;
                // Only principals of the current company are offered. If loading fails,
                // ConnectError reports it and the combo stays empty.
                cmbPrincipal.ItemsSource = await Database.tPrincipals.Where(x => x.CompanyId == User.CompanyId).ToArrayAsync();
            }
            catch (Exception ex)
            {
                DatabaseOperator.ConnectError(null, null);
            }
            finally
            {
                ViewModel.Waiting = false;
            }
        }
        private async void Windows_Loaded(object sender, RoutedEventArgs e)
        {
            await InitAsync();
        }
        public AddAgreement(WorkTimeDatabaseEntities db, tAgreements agreement)
        {
            InitializeComponent();
            ViewModel.Agreement = agreement;
            Database = db;
            this.Loaded += Windows_Loaded;
        }
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }
        async private Task OnOK(bool print) 
        {
            if (IsAddingMode)
                Database.tAgreements.Add(ViewModel.Agreement);
            // If the save fails, the window stays open with the entered data so the user can try
            // again.
            var res=await DatabaseOperator.SaveDatabase(Database);
            if (res) {
                DialogResult = true;
                this.Close();
            }
            ViewModel.Waiting = false;
        }

        private  async void btnOK_Click_1(object sender, RoutedEventArgs e)
        {
            await OnOK(false);
        }

        private void AddPrincipal_Click(object sender, RoutedEventArgs e)
        {
        }

        private void EditPricipal_Click(object sender, RoutedEventArgs e)
        {
           
        }
    }

}
