/*
 * Modal dialog that edits one item through a view model sharing the caller's SepidarOnlineEntities
 * context. Data loads when the window's Loaded event fires. OK commits the grid edit and awaits
 * SaveData before closing with true. Cancel discards the grid edit and closes with false.
 */
using FirstFloor.ModernUI.Windows;
using FirstFloor.ModernUI.Windows.Controls;
using System;
using System.Data.Entity;
using System.Windows;
using System.Windows.Controls;
using Salary.Models.SepidarOnline;
using Salary.Models.SepidarOffline;
using Salary.Classes;

namespace Salary.Pages.Stock
{
    /// <summary>
    /// Interaction logic for EditParentItem.xaml
    /// </summary>
    public partial class EditParentItem : ModernWindow
    {
        public EditParentItem(SepidarOnlineEntities database, tItem item)
        {
            InitializeComponent();

            ViewModel.Database = database;
            ViewModel.Item = item;

            this.Loaded += EditParent_Loaded;
        }

        private async void EditParent_Loaded(object sender, RoutedEventArgs e)
        {
            await ViewModel.FillData();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            grid.CancelEdit();
            Close();
        }


        private async void btnOK_Click(object sender, RoutedEventArgs e)
        {
            // Commits the cell still being edited so SaveData sees its value.
            grid.CommitEdit();

            await ViewModel.SaveData();

            this.DialogResult = true;
            this.Close();
        }

    }
}
