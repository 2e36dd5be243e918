/*
 * Code-behind for a page that lists archive records from the ViewModel's Entity Framework context.
 * Each visit clears the grid filters and reloads the data. Leaving or reloading while tracked
 * changes are unsaved asks the user first. Save writes the context only after a permission check,
 * and each row's Print button opens an archive report for that row's id.
 */
using System;
using System.ComponentModel;
using System.Data.Entity;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Salary.Classes;
using Telerik.Reporting;

namespace Salary.Pages.Database
{
    public partial class Archives : UserControl, IPageContent
    {
        public Archives()
        {
            InitializeComponent();
        }

        public void OnNavigatingTo(CancelEventArgs e)
        {
        }

        public async Task OnNavigatedTo()
        {
            DatabaseOperator.ClearAllFilters(grid);
            await ViewModel.FillData();
        }

        public void OnNavigatingFrom(CancelEventArgs e)
        {
            // HasChanges reports pending edits in the context. Answering No sets e.Cancel, which
            // stops navigation and keeps the edits. Answering Yes leaves without discarding them
            // here.
            if (ViewModel.DataBase.ChangeTracker.HasChanges())
                if (FirstFloor.ModernUI.Windows.Controls.ModernDialog.ShowMessage("تغییرات ذخیره نشده است. آیا مایل به خروج هستید؟", "", MessageBoxButton.YesNo) ==
                    MessageBoxResult.No)
                    e.Cancel = true;
        }

        public void OnNavigatedFrom()
        {
        }

        private async void btnSave_Click(object sender, RoutedEventArgs e)
        {
            if (User.GetPermission(Actions.ChangeArchive, true))
            {
                // Waiting is raised only while the save runs, and only when the permission check
                // passes.
                ViewModel.Waiting = true;
                await DatabaseOperator.SaveDatabase(ViewModel.DataBase);
                ViewModel.Waiting = false;
            }
        }

        private void btnPrint_Click(object sender, RoutedEventArgs e)
        {
            // CommandParameter must hold a boxed int; any other type throws on this cast.
            var id = (int)(sender as Button).CommandParameter;
            var report = new Reports.DatabaseReports.Archive();
            report.ReportParameters["Id"].Value = id;
            new Report(report, true,
                LabelTypes.Address, 1).Show();
        }

        private async void BtnLoad_Click(object sender, RoutedEventArgs e)
        {
            if (ViewModel.DataBase.ChangeTracker.HasChanges())
                if (FirstFloor.ModernUI.Windows.Controls.ModernDialog.ShowMessage("تغییرات ذخیره نشده است. آیا مایل به به روزرسانی هستید؟", "", MessageBoxButton.YesNo) ==
                    MessageBoxResult.No)
                    return;

            await ViewModel.FillData();
        }
    }
}
