/*
 * Lets the user edit holiday dates on a calendar and save them to the work-time database. Opening
 * the page makes a new database context, gives it to the view model, removes duplicate entries if
 * the duplicate check fails, loads the dates and shows them as the calendar's selection. Saving
 * goes the other way: calendar selection, then view model, then context, then database, then a
 * reload. Viewing needs the ShowSalary permission and saving needs AddSalary.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Salary.Classes;
using Salary.Classes.Database;
using Telerik.Windows.Controls;
using FirstFloor.ModernUI.Windows.Controls;
using System.ComponentModel;
using Salary.Models.WorkTime;

namespace Salary.Pages.SalaryPages
{
    public partial class Holidays : UserControl, IPageContent
    {
        WorkTimeDatabaseEntities db;
        public Holidays()
        {
            InitializeComponent();
        }

        public void OnNavigatingTo(CancelEventArgs e)
        {
            if (!User.GetPermission(Actions.ShowSalary))
                e.Cancel = true;
        }

        public async Task OnNavigatedTo()
        {
            // A new context on each visit means tracked changes from an earlier visit are not
            // carried over. This same instance is the one saved in btnSave_Click and checked in
            // OnNavigatingFrom.
            db = new WorkTimeDatabaseEntities();
            ViewModel.DataBase = db;

            try
            {
                // RemoveDuplicates runs only when CheckDuplicates returns false. An exception from
                // either goes to the connection-error handler, and FillList still runs afterwards.
                if (!await ViewModel.CheckDuplicates())
                {
                    await ViewModel.RemoveDuplicates();
                }
            }
            catch (Exception e) { DatabaseOperator.ConnectError(null, null); }
            await ViewModel.FillList();
            ShowDates();
        }

        /// <summary>
        /// The calendar shows the view model's dates as its selection; the user edits them there.
        /// </summary>
        void ShowDates()
        {
            calendar.SelectedDates.Clear();
            foreach (var date in ViewModel.DateList)
                calendar.SelectedDates.Add(date);
        }

        public void OnNavigatingFrom(CancelEventArgs e)
        {
            // Only a No answer keeps the user on the page; Yes leaves without saving.
            if (db.ChangeTracker.HasChanges())
                if (ModernDialog.ShowMessage("تغییرات ذخیره نشده است. آیا مایل به خروج هستید؟", "", System.Windows.MessageBoxButton.YesNo) == MessageBoxResult.No)
                    e.Cancel = true;
        }

        public void OnNavigatedFrom()
        {
        }

        private async void btnSave_Click(object sender, RoutedEventArgs e)
        {
            if (!User.GetPermission(Actions.AddSalary)) return;
            // The calendar selection is what gets saved: it replaces DateList before UpdateList
            // applies it to the context.
            ViewModel.DateList = calendar.SelectedDates.ToList();
            ViewModel.UpdateList();
            await DatabaseOperator.SaveDatabase(db);
            // Reloading and showing the dates again after the save keeps the calendar in step with
            // what was stored.
            await ViewModel.FillList();
            ShowDates();
        }
    }
}
