/*
 * Dialog that creates or edits a principal in memory. On OK it copies the name and selected
 * customer back into Principal for the caller to read, and it writes nothing to the database
 * itself.
 */
using FirstFloor.ModernUI.Windows.Controls;
using Salary.Classes;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Salary.Pages.SalaryPages
{
    /// <summary>
    /// Interaction logic for AddPrincipal.xaml
    /// </summary>
    public partial class AddPrincipal : ModernWindow
    {
        public tPrincipals Principal { get; private set; }
        public AddPrincipal(vCustomersShort[] customers, tPrincipals principal = null)
        {
            InitializeComponent();
           Principal = principal;
            if (Principal == null) Principal = new tPrincipals() { CompanyId = User.CompanyId };
            this.txtName.Text = Principal.Name;
            this.cmbCustomer.ItemsSource = customers;
            // FirstOrDefault leaves the combo unselected when the stored customer is not in the
            // supplied list.
            if (Principal.CustomerId.HasValue)
                this.cmbCustomer.SelectedItem = customers.FirstOrDefault(x => x.customerID == Principal.CustomerId.Value);
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }

        private void btnOK_Click_1(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
            Principal.Name = this.txtName.Text;
            // With no customer selected, any earlier CustomerId is kept rather than cleared.
            if (this.cmbCustomer.SelectedItem != null)
                Principal.CustomerId = (this.cmbCustomer.SelectedItem as vCustomersShort).customerID;
            this.Close();
        }


    }
}
