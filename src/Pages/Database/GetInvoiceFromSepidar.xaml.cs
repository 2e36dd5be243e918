/*
 * Dialog for picking one invoice from the list passed to the constructor. OK stores the
 * multi-column combo box's selected item in Invoice and closes with DialogResult true, and Cancel
 * closes with false.
 */
using DevExpress.Xpf.Core;
using Salary.Models.SepidarOffline;
using System.Collections.Generic;
using System.Windows;
using Telerik.Windows.Controls;

namespace Salary.Pages.Database
{
    /// <summary>
    /// Interaction logic for GetInvoiceFromSepidar.xaml
    /// </summary>
    public partial class GetInvoiceFromSepidar : ThemedWindow
    {
        public Invoices Invoice { get; set; }


        public GetInvoiceFromSepidar(List<Invoices> invoices)
        {
            InitializeComponent();
            cmbInvoices.ItemsSource = invoices;
        }
        private void BtnOK_Click(object sender, RoutedEventArgs e)
        {
            // The as cast gives null when the selection is not an Invoices.
            Invoice = multiColumnInvoice.SelectedItem as Invoices;
            DialogResult = true;
            Close();

        }

        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }

        private void RadMultiColumnComboBox_SelectionChanged(object sender, SelectionChangeEventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected, so OK stays enabled only while a row
            // is chosen.
            BtnOK.IsEnabled = ((RadMultiColumnComboBox)sender).SelectedIndex >= 0;
        }
    }
}
