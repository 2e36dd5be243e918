/*
 * Lets the user edit the mission cost rows of one presence record in a grid bound to that record's
 * tbl_MissionCost collection. Rows added by the grid or the preset buttons are stamped with the
 * constructor's person, year and month, and deleted rows are removed from the passed context.
 * Nothing here saves the context.
 */
using FirstFloor.ModernUI.Windows.Controls;
using Salary.Classes;
using Salary.Models.WorkTime;
using System;
using System.Data.Entity;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telerik.Reporting;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace Salary.Pages.SalaryPages
{
    public partial class MissionCosts : ModernWindow
    {
        tbl_Presences Presences;

        WorkTimeDatabaseEntities Database;
        int Year;
        int Month;
        int PersonId;
        /// <summary>
        /// Company config rows, loaded on the first preset-button click and reused afterwards.
        /// </summary>
        tConfigs[] Configs;
        public MissionCosts(WorkTimeDatabaseEntities db, tbl_Presences presences, int year, int month, int personId)
        {
            InitializeComponent();
            Presences = presences;
            ViewModel.Costs = presences.tbl_MissionCost;
            Database = db;
            Year = year;
            Month = month;
            PersonId = personId;
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            // Commits a row still in edit mode so its values reach the bound entity before
            // closing.
            grid.CommitEdit();

            Close();
        }

        private void Grid_Deleted(object sender, GridViewDeletedEventArgs e)
        {
            foreach (tbl_MissionCost o in e.Items)
            {
                try
                {
                    // Exceptions are swallowed per item, so one failing row does not stop removal
                    // of the rest.
                    Database.tbl_MissionCost.Remove(o);
                }
                catch { }
            }
        }

        private void grid_AddingNewDataItem(object sender, GridViewAddingNewEventArgs e)
        {
            GridViewDataControl view = e.OwnerGridViewItemsControl;
            // Puts focus on the first column and switches keyboard input to Persian for typing the
            // new row.
            view.CurrentColumn = view.Columns[0];
            InputLanguageManager.Current.CurrentInputLanguage = new CultureInfo("fa-IR");

            e.NewObject = new tbl_MissionCost { PersonId = PersonId, Year = Year, Month = Month };
        }
        private async void BtnAddCost_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // CommandParameter holds the config Item key; First throws when no config matches,
                // which ends in the catch below.
                var cfg = (sender as Button).CommandParameter.ToString();
                if (Configs == null)
                    Configs = await Database.tConfigs.Where(x => x.CompanyId == User.CompanyId).ToArrayAsync();
                var Cost = Configs.First(x => x.Item == cfg);

                Presences.tbl_MissionCost.Add(new tbl_MissionCost
                {
                    Cost = (int)Cost.Value,
                    Explain = Cost.Explain,
                    Month = Month,
                    PersonId = PersonId,
                    Year = Year
                });
                // Clearing and reassigning the same collection makes the bound view pick up the
                // added row.
                ViewModel.Costs = null;
                ViewModel.Costs = Presences.tbl_MissionCost;
            }
            catch
            {
                DatabaseOperator.ConnectError(null, null);
            }
            finally
            {
                ViewModel.Waiting = false;
            }
        }
    }
}
