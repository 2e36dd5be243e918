/*
 * Edits the configuration rows of the current user's company, using a context that this window
 * creates and owns. Only rows whose CompanyId matches are loaded, and the grid is bound to the
 * context's local view of them. OK commits the grid, saves, and then refreshes the minimum daily
 * wage from the database.
 */
using DevExpress.Xpf.Core;
using FirstFloor.ModernUI.Windows.Controls;
using Salary.Classes;
using System;
using System.Data.Entity;
using System.Linq;
using System.Windows;

namespace Salary.Pages.SalaryPages
{
    public partial class Configs : ThemedWindow
    {
        WorkTimeDatabaseEntities db;

        public Configs()
        {
            InitializeComponent();
            Loaded += Configs_Loaded;
            grid.IsBusy = true;
            BtnOK.IsEnabled = false;
        }

        void Configs_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                db = new WorkTimeDatabaseEntities();
                // Load fills the context, and binding to Local makes rows added or removed in the
                // grid become inserts and deletes on save.
                db.tConfigs.Where(x => x.CompanyId == User.CompanyId).Load();
                grid.ItemsSource = db.tConfigs.Local;
                grid.IsBusy = false;
                BtnOK.IsEnabled = true;
            }
            catch
            {
                DatabaseOperator.ConnectError();
                Close();
            }
        }

        private async void BtnOK_Click(object sender, RoutedEventArgs e)
        {
            if (grid.CommitEdit())
            {
                grid.IsBusy = true;
                BtnOK.IsEnabled = false;

                // The window stays open when the save fails, and the busy state is then cleared so
                // the user can try again.
                if (await DatabaseOperator.SaveDatabase(db))
                {
                    // Runs only after a successful save, so the value is read from the stored
                    // configuration.
                    await User.SetMinDailyWageFromDb(db, User.CompanyId);
                    Close();
                }

                grid.IsBusy = false;
                BtnOK.IsEnabled = true;
            }
        }

        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }
    }
}
