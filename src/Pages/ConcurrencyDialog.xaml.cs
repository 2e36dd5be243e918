/*
 * Shows a modal window that lists conflicting field values and lets the user settle them. Merge,
 * Reload and Overwrite each set DialogResult to true and close the window. They differ only in
 * what they leave in each conflict's ResultValue. The per-row view button opens either the user's
 * or the database's version of a field.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using Salary.ViewModels;
using Telerik.Windows.Controls;
using Salary.Classes.Database;

namespace Salary.Pages
{
    /// <summary>
    /// Interaction logic for ConcurrencyDialog.xaml
    /// </summary>
    public partial class ConcurrencyDialog : RadWindow
    {
        ConcurrencyDialogViewModel ViewModel;
        public ConcurrencyDialog(IEnumerable<ConcurrencyField> conflicts)
        {
            InitializeComponent();
            ViewModel = new ConcurrencyDialogViewModel(conflicts);
            DataContext = ViewModel;
        }

        private void Merge_Click(object sender, RoutedEventArgs e)
        {
            // Merge leaves every ResultValue as it already is.
            DialogResult = true;
            Close();
        }
        private void Reload_Click(object sender, RoutedEventArgs e)
        {
            foreach (ConcurrencyField conflict in ViewModel.Conflicts)
            {
                // Reload resolves every conflict to the value stored in the database.
                conflict.ResultValue = conflict.DatabaseValue;
            }
            DialogResult = true;
            Close();
        }
        private void Overwrite_Click(object sender, RoutedEventArgs e)
        {
            foreach (ConcurrencyField conflict in ViewModel.Conflicts)
            {
                // Overwrite resolves every conflict to the user's own value.
                conflict.ResultValue = conflict.UserValue;
            }
            DialogResult = true;
            Close();
        }

        private void ViewFile_Click(object sender, RoutedEventArgs e)
        {
            var button = sender as RadButton;
            // Only a Tag of "user" selects the user's version; any other Tag gives false.
            bool user = (string)button.Tag == "user";
            // The row's ConcurrencyField comes from the button's CommandParameter.
            var rowControl = (button.CommandParameter as ConcurrencyField);
            rowControl.ViewFile(user);
        }
    }
}
