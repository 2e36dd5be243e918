/*
 * Dialog that lists the active persons of the current company and lets the caller read back which
 * persons were chosen and whether previous data should be removed. Persons load asynchronously
 * once the window has loaded, from the context the caller passes in. The remove-previous checkbox
 * and its label can be hidden through the constructor.
 */
using FirstFloor.ModernUI.Windows.Controls;
using Salary.Classes;
using System;
using System.Collections.Generic;
using System.Linq;
using Salary.Models;
using System.Windows;
using System.Data.Entity;

namespace Salary.Pages.SalaryPages
{
    public partial class GetFromExcel : ModernWindow
    {
        private WorkTimeDatabaseEntities Database;
        public List<tbl_Persons> Persons { get; private set; }
        public bool RemovePreviusData { get; set; }
        public GetFromExcel(WorkTimeDatabaseEntities db ,string title, bool showRemovePrevs = true)
        {
            InitializeComponent();
            Title = title;
            Database = db;
            if (!showRemovePrevs)
            {
                chkRemovePrevius.Visibility = System.Windows.Visibility.Collapsed;
                lblRemovePrevius.Visibility = System.Windows.Visibility.Collapsed;
            }
            this.Loaded += GetFromExcel_Loaded;
        }

        private async void GetFromExcel_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                Viewmodel.Waiting = true;
                // Only active persons with the current User.CompanyId are loaded; any failure goes
                // to ConnectError and the list is not replaced.
                Viewmodel.Persons = await Database.tbl_Persons.Where(x=>x.IsActive && x.CompanyId == User.CompanyId).ToListAsync();
            }
            catch
            {
                DatabaseOperator.ConnectError(null, null);
            }
            finally
            {
                Viewmodel.Waiting = false;
            }
        }

        private void BtnOK_OnClick(object sender, RoutedEventArgs e)
        {
            // ToList makes a new list, so later changes to the view model's selection do not alter
            // Persons.
            Persons = Viewmodel.SelectedPersons.ToList();
            // An unchecked or indeterminate box both give false.
            RemovePreviusData = chkRemovePrevius.IsChecked.HasValue && chkRemovePrevius.IsChecked.Value;
            DialogResult = true;
            Close();
        }

        private void BtnCancel_OnClick(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }
    }
}
