/*
 * Shows stock summary rows for the current fiscal year from the online Sepidar database, after
 * syncing the online and offline databases. FillData loads MainSummery and shows it, FillChild
 * narrows the shown rows to one item's related items, and BackToMain restores the full list.
 * FillChild and BackToMain use OnlineDatabase and MainSummery, which are set only by FillData, so
 * FillData must run first.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using FirstFloor.ModernUI.Windows.Controls;
using Salary.Classes;
using Salary.Models.SepidarOffline;
using Salary.Models.SepidarOnline;

namespace Salary.ViewModels.Stcok
{
    internal class StockSummeryViewModel : ViewModelBase
    {
        private bool _InChildState;
        /// <summary>
        /// Limits the truncate-and-retry offer to once per failure chain: it is cleared before the
        /// recursive retry and set back to true after a successful load.
        /// </summary>
        bool IsFirstLoad = true;
        private SepidarOnlineEntities OnlineDatabase;
        private bool _Waiting;
        private List<fItemStockSummeryTotal_Result> _Summery;
        private List<fItemStockSummeryTotal_Result> MainSummery;

        public bool InChildState
        {
            get { return _InChildState; }
            set
            {
                if (_InChildState == value)
                    return;
                SetProperty(ref _InChildState, value, nameof(InChildState));
            }
        }

        public bool Waiting
        {
            get { return _Waiting; }
            set
            {
                if (_Waiting == value)
                    return;
                SetProperty(ref _Waiting, value, nameof(Waiting));
            }
        }

        public List<fItemStockSummeryTotal_Result> Summery
        {
            get { return _Summery; }
            set
            {
                if (Equals(_Summery, value))
                    return;
                SetProperty(ref _Summery, value, nameof(Summery));
            }
        }

        public async Task FillData()
        {
            Waiting = true;
            InChildState = false;
            // Each call replaces the online context; FillChild uses whichever one was created
            // last.
            OnlineDatabase = new SepidarOnlineEntities();
            SepidarOfflineEntities offlineDb = new SepidarOfflineEntities();
            try
            {
                // When the sync reports failure, only an alert is shown, and Summery keeps its
                // previous rows.
                if (await Classes.Database.Sepidar.SyncDatabases())
                {
                    var currentFiscalYear = await Classes.Database.Sepidar.GetCurrentFiscalYear(offlineDb);
                    MainSummery = await OnlineDatabase.fItemStockSummeryTotal(currentFiscalYear, currentFiscalYear)
                        .ToListAsync();
                    Summery = MainSummery;
                    IsFirstLoad = true;
                }
                else
                {
                    Alert.Show("خطا در همگام سازی پایگاه های داده");
                }
            }
            catch (Exception ex)
            {
                // Probes the offline database: if this also fails, the error is shown as a Sepidar
                // connection problem and no retry is offered.
                try
                {
                    await offlineDb.FiscalYear.FirstAsync();
                }
                catch
                {
                    Alert.Show("خطا در ارتباط با پایگاه داده س\u200D\u200Dپیدار" + Environment.NewLine + ex.Message);
                    return;
                }

                Alert.Show("خطا در ارتباط با پایگاه داده" + Environment.NewLine + ex.Message +
                           Environment.NewLine);
                if (IsFirstLoad == true && ModernDialog.ShowMessage(
                        "آیا می خواهید همه داده ها مجدد به روز رسانی شوند؟", "", MessageBoxButton.YesNo) ==
                    MessageBoxResult.Yes)
                {
                    // After the user agrees, the online summary table is emptied and the whole
                    // load runs again; IsFirstLoad is false by then, so a second failure skips the
                    // prompt and the recursion stops.
                    await OnlineDatabase.Database.ExecuteSqlCommandAsync("truncate table dbo.[tItemStockSummary]");
                    IsFirstLoad = false;
                    await FillData();
                }
            }
            finally
            {
                Waiting = false;
            }
        }

        public async Task FillChild(int id)
        {
            Waiting = true;
            try
            {
                var item = await OnlineDatabase.tItem.FindAsync(id);
                // Gathers the ItemIDs in the found item's tItem2 collection; a null result from
                // FindAsync ends up in the catch below as an alert.
                var ids = item.tItem2.Select(x => x.ItemID).ToList();
                // Filters the cached MainSummery rather than querying again; ItemId is nullable
                // and is read through Value.
                Summery = MainSummery.Where(x => ids.Contains(x.ItemId.Value)).ToList();
                InChildState = true;
            }
            catch (Exception e)
            {
                Alert.Show("خطا در ارتباط با پایگاه داده" + Environment.NewLine + e.Message);
            }
            finally
            {
                Waiting = false;
            }
        }

        public void BackToMain()
        {
            // Restores the full list cached by FillData without touching the database.
            Summery = MainSummery;
            InChildState = false;
        }
    }
}
