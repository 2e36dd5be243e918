/*
 * Previews a letter. The print-on-letterhead and copy options come from the caller, and OK or
 * Cancel close it with DialogResult true or false.
 */
using FirstFloor.ModernUI.Windows.Controls;
using Salary.Classes;
using Salary.Models;
using Salary.ViewModels.Letters;
using System.Windows;
using Window = System.Windows.Window;

namespace Salary.Pages.Letters
{
    public partial class ShowLetter : ModernWindow
    {
        public ShowLetter(bool canPrintOnSarbarg, bool hasCopy)
        {
            InitializeComponent();
            // Each display toggle starts on exactly when its matching capability is allowed.
            ViewModel.CanPrintOnSarbarg = canPrintOnSarbarg;
            ViewModel.ShowBackground = canPrintOnSarbarg;
            ViewModel.HasCopy = hasCopy;
            ViewModel.ShowCopyOfLetter = hasCopy;
        }
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }
        private void btnOK_Click_1(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            Close();
        }
    }
}
