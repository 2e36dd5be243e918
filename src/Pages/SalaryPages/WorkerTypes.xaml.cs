/*
 * Page that edits the current company's worker types in a grid and saves them on request. Opening
 * the page needs the ShowSalary permission. Each visit creates a fresh context, fills the
 * insurance type combo box and loads the company's worker types. The grid is bound to the tracked
 * Local collection, so edits become tracked changes. Leaving with unsaved changes asks for
 * confirmation, and saving needs the AddSalary permission.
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
    public partial class WorkerTypes : UserControl, IPageContent
    {
        private WorkTimeDatabaseEntities db = new WorkTimeDatabaseEntities();

        public WorkerTypes()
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
                // The grid is marked busy for the whole load, and the finally block clears the
                // flag even when loading fails and ConnectError runs.
                grid.IsBusy = true;
                db = new WorkTimeDatabaseEntities();
                // Insurance types are not filtered by company and come from the same new context
                // as the worker types.
                cmbInsuranceType.ItemsSource = await db.tbl_InsuranceType.ToListAsync();
                await db.tbl_WorkerType.Where(x=>x.CompanyId == User.CompanyId).LoadAsync();
                var viewSource = db.tbl_WorkerType.Local;
                grid.ItemsSource = viewSource;
                // Adding true to the IsActive column's distinct filter makes the grid start out
                // showing active worker types only.
                grid.Columns["IsActive"].ColumnFilterDescriptor.DistinctFilter.AddDistinctValue(true);
            }
            catch
            {
                DatabaseOperator.ConnectError(null, null);
            }
            finally
            {
                grid.IsBusy = false;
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

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
           
        }

        private async void btnSave_Click(object sender, RoutedEventArgs e)
        {
            // Without the AddSalary permission nothing is saved and the grid is not marked busy.
            if (User.GetPermission(Actions.AddSalary))
            {
                grid.IsBusy = true;
                await DatabaseOperator.SaveDatabase(db);
                grid.IsBusy = false;
            }
        }

        private void grid_AddingNewDataItem(object sender, Telerik.Windows.Controls.GridView.GridViewAddingNewEventArgs e)
        {
            // New rows take the current company and start active, so they match the load filter on
            // the next visit.
            e.NewObject = new tbl_WorkerType { CompanyId = User.CompanyId ,IsActive = true};
        }
    }
}
