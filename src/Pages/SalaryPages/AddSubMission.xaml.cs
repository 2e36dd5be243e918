/*
 * Opens a dialog where the sub-missions of one presence record are edited in a grid, against a
 * database context that the caller owns and passes in. The view model is bound straight to the
 * presence's own sub-mission collection, so grid edits change tracked entities in place and
 * nothing is saved here. OK only closes the dialog with a true result and leaves saving to the
 * caller. Cancel undoes both the rows still listed and the rows deleted in the grid, which is why
 * deletions are recorded separately. The Auto button fills in three consecutive periods that span
 * the presence's entrance and exit times.
 */
using DevExpress.Xpf.Core;
using Salary.Classes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Telerik.Windows.Controls;

namespace Salary.Pages.SalaryPages
{
    public partial class AddSubMission : ThemedWindow
    {
        /// <summary>
        /// Shared context supplied by the caller; removals and undos are applied to it, and saving
        /// is left to whoever opened the dialog.
        /// </summary>
        WorkTimeDatabaseEntities _db;
        tbl_Presences _presence;
        /// <summary>
        /// Rows removed in the grid are gone from the bound collection, so Cancel needs this list
        /// to restore them.
        /// </summary>
        readonly List<tSubMissions> _deletedSubMissions = new List<tSubMissions>();

        public AddSubMission(tbl_Presences presence, WorkTimeDatabaseEntities db)
        {
            InitializeComponent();
            // Binds the entity's navigation collection itself rather than a copy, so rows added or
            // edited in the grid are attached to the presence.
            ViewModel.SubMissions = presence.tSubMissions;
            ViewModel.StartTime = presence.EntranceTime;
            ViewModel.EndTime = presence.ExitTime;
            _db = db;
            _presence = presence;

            Loaded += AddSubMission_Loaded;
        }

        void AddSubMission_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                ViewModel.IsBusy = true;
                // Loads the sub-mission types for the grid's type column; a failure here closes
                // the window through the catch.
                cmbWorkTypes.ItemsSource = _db.tSubMissionTypes.ToArray();
            }
            catch
            {
                Classes.DatabaseOperator.ConnectError();
                this.Close();
            }
            finally
            {
                ViewModel.IsBusy = false;
            }
        }

        /// <summary>
        /// Cancel reverts every sub-mission still in the collection and every one deleted in the grid. The loop runs over a ToList
        /// copy so it stays valid if undoing detaches or removes items.
        /// </summary>
        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            foreach (var subMission in ViewModel.SubMissions.Concat(_deletedSubMissions).Distinct().ToList())
            {
                UndoChangesHelper.UndoDbEntity(_db, subMission);
            }
            DialogResult = false;
            Close();
        }

        private void BtnOK_Click(object sender, RoutedEventArgs e)
        {
            // CommitEdit returns false when the pending row edit cannot be committed, and the
            // dialog then stays open.
            if (grid.CommitEdit())
            {
                DialogResult = true;
                Close();
            }
        }

        void Grid_Deleted(object sender, GridViewDeletedEventArgs e)
        {
            foreach (tSubMissions subMission in e.Items)
            {
                try
                {
                    // Marks the entity for deletion in the context; the try keeps one failed item
                    // from stopping the rest of the loop.
                    _db.tSubMissions.Remove(subMission);
                    _deletedSubMissions.Add(subMission);
                }
                catch { }
            }
        }

        void Grid_AddingNewDataItem(object sender, Telerik.Windows.Controls.GridView.GridViewAddingNewEventArgs e)
        {
            var grid = e.OwnerGridViewItemsControl;
            // A new row starts editing in the first column, with the keyboard input language
            // switched to the fa-IR culture.
            grid.CurrentColumn = grid.Columns[0];
            System.Windows.Input.InputLanguageManager.Current.CurrentInputLanguage
                = new System.Globalization.CultureInfo("fa-IR");
        }

        private void BtnAuto_Click(object sender, RoutedEventArgs e)
        {
            RadWindow.Prompt("مدت زمان در مسیر به دقیقه ?", (object s, WindowClosedEventArgs ee) =>
            {
                // Only a confirmed, non-empty reply that parses as a double is used; otherwise
                // nothing is added.
                if (ee.DialogResult == true && !string.IsNullOrEmpty(ee.PromptResult) && double.TryParse(ee.PromptResult, out var minute))
                {
                    // Example: 08:00 to 16:00 with 30 minutes gives 08:00–08:30 (type 2),
                    // 08:30–15:30 (type 1) and 15:30–16:00 (type 2).
                    var middleStartTime = ViewModel.StartTime.Add(TimeSpan.FromMinutes(minute));
                    var middleEndTime = ViewModel.EndTime.Subtract(TimeSpan.FromMinutes(minute));

                    // The three rows are appended to whatever rows already exist; existing rows
                    // are not cleared.
                    ViewModel.SubMissions.Add(new tSubMissions()
                    {
                        fkType = 2,
                        Start = ViewModel.StartTime,
                        End = middleStartTime
                    });

                    ViewModel.SubMissions.Add(new tSubMissions()
                    {
                        fkType = 1,
                        Start = middleStartTime,
                        End = middleEndTime
                    });

                    ViewModel.SubMissions.Add(new tSubMissions()
                    {
                        fkType = 2,
                        Start = middleEndTime,
                        End = ViewModel.EndTime
                    });

                    // Rebinding makes the grid show the rows that were added to the collection
                    // from code.
                    grid.Rebind();
                }
            });
        }
    }
}
