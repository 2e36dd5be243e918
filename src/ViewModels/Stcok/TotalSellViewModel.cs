using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using Salary.Classes;
using Salary.Models.SepidarOffline;

namespace Salary.ViewModels.Stcok
{
    /// <summary>
    /// Yearly sales from Sepidar (vTotalYearSell); the months of a year are read only when its row
    /// is expanded.
    /// </summary>
    internal class TotalSellViewModel : ViewModelBase
    {
        private List<vTotalYearSell> _YearSells;
        private bool _Waiting;

        public List<vTotalYearSell> YearSells
        {
            get { return _YearSells; }
            set
            {
                if (Equals(_YearSells, value))
                    return;
                SetProperty(ref _YearSells, value, nameof(YearSells));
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

        /// <summary>
        /// The sell views are created in Sepidar's database by CreateFunctionsAndViews (also run by
        /// the stock sync), so they are made first when this page is opened before the stock
        /// summary.
        /// </summary>
        public async Task FillData()
        {
            Waiting = true;
            try
            {
                if (await Classes.Database.Sepidar.CreateFunctionsAndViews())
                {
                    using (var db = new SepidarOfflineEntities())
                    {
                        YearSells = await db.vTotalYearSell.AsNoTracking().OrderBy(x => x.Year).ToListAsync();
                    }
                }
            }
            catch (Exception ex)
            {
                Alert.Show("خطا در ارتباط با پایگاه داده س\u200D\u200Dپیدار" + Environment.NewLine + ex.Message);
            }
            finally
            {
                Waiting = false;
            }
        }

        /// <summary>
        /// Both views take the year from Sepidar: the fiscal year's title on the yearly row and the
        /// Persian year of the invoice date on the monthly ones.
        /// </summary>
        public async Task FillHierarchy(vTotalYearSell yearSell)
        {
            Waiting = true;
            try
            {
                var year = yearSell.Year;
                using (var db = new SepidarOfflineEntities())
                {
                    yearSell.vTotalMonthSells = new ObservableCollection<vTotalMonthSell>(
                        await db.vTotalMonthSell.AsNoTracking().Where(x => x.Year == year).OrderBy(x => x.Month).ToListAsync());
                }
            }
            catch (Exception ex)
            {
                Alert.Show("خطا در ارتباط با پایگاه داده س\u200D\u200Dپیدار" + Environment.NewLine + ex.Message);
            }
            finally
            {
                Waiting = false;
            }
        }
    }
}
