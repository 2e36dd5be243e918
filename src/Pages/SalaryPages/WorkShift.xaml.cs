/*
 * Page that edits the current company's work shifts in a grid and saves them on request. Opening
 * the page needs the ShowSalary permission. Each visit creates a fresh context, loads the
 * company's shifts and binds the grid to the tracked Local collection, so grid edits become
 * tracked changes. Leaving with unsaved changes asks for confirmation, and saving needs the
 * AddSalary permission.
 */
using FirstFloor.ModernUI.Presentation;
using FirstFloor.ModernUI.Windows.Controls;
using Salary.Classes;
using Salary.Models;
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using System.Data.Entity;
using System.Data.OleDb;

namespace Salary.Pages.SalaryPages
{
    public partial class WorkShift : UserControl, IPageContent
    {
        private WorkTimeDatabaseEntities db = new WorkTimeDatabaseEntities();

        public WorkShift()
        {
            InitializeComponent();
        }

        public void OnNavigatingTo(System.ComponentModel.CancelEventArgs e)
        {
            if (!User.GetPermission(Actions.ShowSalary))
            {
                e.Cancel = true;
            }
        }

        public async Task OnNavigatedTo()
        {
            try
            {
                // Each visit gets a new context, which drops changes left unsaved from the last
                // visit and reloads current data.
                db = new WorkTimeDatabaseEntities();
                await db.tbl_WorkShift.Where(x=>x.CompanyId == User.CompanyId).LoadAsync();
                var viewSource = db.tbl_WorkShift.Local;
                grid.ItemsSource = viewSource;
                // Adding true to the IsActive column's distinct filter makes the grid start out
                // showing active shifts only.
                grid.Columns["IsActive"].ColumnFilterDescriptor.DistinctFilter.AddDistinctValue(true);
            }
            catch
            {
                DatabaseOperator.ConnectError(null, null);
            }
        }

        public void OnNavigatingFrom(System.ComponentModel.CancelEventArgs e)
        {
            // The Yes/No dialog shows only when the context has changes; answering No cancels
            // navigation and keeps the edits.
            if (db.ChangeTracker.HasChanges() && ModernDialog.ShowMessage("تغییرات ذخیره نشده است. آیا مایل به خروج هستید؟", "", MessageBoxButton.YesNo) == MessageBoxResult.No)
            {
                e.Cancel = true;
            }
        }

        public void OnNavigatedFrom()
        {
        }

        private async void btnSave_Click(object sender, RoutedEventArgs e)
        {
            // Without the AddSalary permission the click does nothing and the changes stay
            // pending.
            if (User.GetPermission(Actions.AddSalary))
            {
                await DatabaseOperator.SaveDatabase(db);
            }
        }

        private void grid_AddingNewDataItem(object sender, Telerik.Windows.Controls.GridView.GridViewAddingNewEventArgs e)
        {
            // New rows take the current company and start active, so they match the load filter on
            // the next visit.
            e.NewObject = new tbl_WorkShift { CompanyId = User.CompanyId ,IsActive = true};
        }
    }
}
