using System;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using FirstFloor.ModernUI.Presentation;
using Salary.Classes;

namespace Salary.ViewModels
{
    /// <summary>
    /// مدل نمایش فهرست فیش های حقوقی
    /// </summary>
    public class SalariesListViewModel : NotifyPropertyChanged
    {
        private bool isBusy;
        /// <summary>
        ///وضعیت فعالیت گرداننده
        /// </summary>
        public bool IsBusy
        {
            get { return isBusy; }
            set
            {
                if (isBusy == value) return;
                isBusy = value;
                OnPropertyChanged(nameof(IsBusy));
            }
        }

        private ObservableCollection<vSalaryList> salaries;
        /// <summary>
        /// فیش های حقوقی شرکت
        /// </summary>
        public ObservableCollection<vSalaryList> Salaries
        {
            get { return salaries; }
            set
            {
                if (Equals(salaries, value)) return;
                salaries = value;
                OnPropertyChanged(nameof(Salaries));
            }
        }

        /// <summary>
        /// پر کردن فیش ها
        /// </summary>
        public async Task FillAsync()
        {
            IsBusy = true;
            try
            {
                using (var db = new WorkTimeDatabaseEntities())
                {
                    // Only the current company's slips, newest month first.
                    var list = await db.vSalaryList.AsNoTracking()
                        .Where(x => x.CompanyId == User.CompanyId)
                        .OrderByDescending(x => x.Year)
                        .ThenByDescending(x => x.MonthNo)
                        .ThenBy(x => x.FullName)
                        .ToListAsync();
                    Salaries = new ObservableCollection<vSalaryList>(list);
                }
            }
            catch (Exception)
            {
                // If the query fails, Salaries keeps its previous rows.
                DatabaseOperator.ConnectError();
            }
            finally
            {
                IsBusy = false;
            }
        }
    }
}
