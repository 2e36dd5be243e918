/*
 * Lets the user edit one person's bank accounts in a grid and choose the default account, working
 * inside a context that the caller passes in. Loading fills the grid from the person's own account
 * collection, selects the current default and enables OK. OK sets the selected account as the
 * default and Cancel undoes every change, so nothing is saved here.
 */
using DevExpress.Xpf.Core;
using Salary.Classes;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Windows;
using Telerik.Windows.Controls;

namespace Salary.Pages.SalaryPages
{
    public partial class BankAccounts : ThemedWindow
    {
        WorkTimeDatabaseEntities Database;
        tbl_Persons Person;
        /// <summary>
        /// Accounts deleted in the grid are removed from the person's collection, so Cancel uses
        /// this list to bring them back.
        /// </summary>
        readonly List<tBankAccounts> deletedAccounts = new List<tBankAccounts>();

        public BankAccounts(WorkTimeDatabaseEntities db, tbl_Persons person)
        {
            InitializeComponent();
            Loaded += BankAccounts_Loaded;
            // The grid stays busy and OK stays disabled until loading has finished, so nothing can
            // be confirmed before the bank list exists.
            grid.IsBusy = true;
            BtnOK.IsEnabled = false;

            Database = db;
            Person = person;
        }

        async void BankAccounts_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                grid.ItemsSource = Person.tBankAccounts;
                // Preselects the account whose Id equals the person's DefaultBankAccount; when
                // none matches, nothing is selected and OK does nothing until the user picks one.
                grid.SelectedItem = Person.tBankAccounts.FirstOrDefault(x => x.Id == Person.DefaultBankAccount);

                // The bank list for the combo column is loaded asynchronously; any failure goes to
                // the catch, which closes the window.
                cmbBanks.ItemsSource = await Database.tBanks.ToArrayAsync();

                grid.IsBusy = false;
                BtnOK.IsEnabled = true;

                if (grid.SelectedItem != null)
                {
                    grid.ScrollIntoView(grid.SelectedItem);
                }
            }
            catch
            {
                DatabaseOperator.ConnectError();
                Close();
            }
        }

        private void BtnOK_Click(object sender, RoutedEventArgs e)
        {
            if (grid.CommitEdit())
            {
                var selectedAccount = grid.SelectedItem as tBankAccounts;
                if (selectedAccount != null)
                {
                    
                    DialogResult = true;
                    // Both the key and the navigation property are set, so the id and the
                    // referenced entity agree.
                    Person.DefaultBankAccount = selectedAccount.Id;
                    Person.tBankAccounts1 = selectedAccount;
                    Close();
                }
            }
        }

        /// <summary>
        /// Cancel reverts every account of the person and every one deleted in the grid. It loops over a copy so undoing can change
        /// the collection.
        /// </summary>
        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            foreach (var bankAccount in Person.tBankAccounts.Concat(deletedAccounts).Distinct().ToList())
            {
                UndoChangesHelper.UndoDbEntity(Database, bankAccount);
            }
            Close();
        }

        void Grid_Deleted(object sender, GridViewDeletedEventArgs e)
        {
            foreach (tBankAccounts item in e.Items)
            {
                try
                {
                    // Marks the account for deletion in the context; failures are ignored per item
                    // so the remaining items are still processed.
                    Database.tBankAccounts.Remove(item);
                    deletedAccounts.Add(item);
                }
                catch { }
            }
        }
    }
}
