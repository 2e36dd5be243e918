/*
 * Loads the vSalaryDetail rows for the current user's company and publishes them as an array, with
 * Waiting marking the load for a bound view.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using FirstFloor.ModernUI.Presentation;
using System.ComponentModel;
using System.Data.Entity;
using Salary.Classes;
using Salary.Models.WorkTime;
using System.Windows;

namespace Salary.ViewModels.Salaries
{
    /// <summary>
    /// مدل نمایش تفضیل حقوق
    /// </summary>
    public class SalaryDetailViewModel : INotifyPropertyChanged
    {
        #region Properties
        bool _Waiting;
        /// <summary>
        ///وضعیت انتظار
        /// </summary>
        public bool Waiting
        {
            get { return _Waiting; }
            set
            {
                if (_Waiting == value) return;
                _Waiting = value;
                OnPropertyChanged(nameof(Waiting));
            }
        }
        /// <summary>
        /// This is an array rather than an observable collection, so the view learns of new data
        /// only when Fill assigns a whole new array.
        /// </summary>
        vSalaryDetail[] _SalaryFishes;
        /// <summary>
        /// فیش های حقوقی
        /// </summary>
        public vSalaryDetail[] SalaryFishes
        {
            get { return _SalaryFishes; }
            set
            {
                if (Equals(_SalaryFishes, value)) return;
                _SalaryFishes = value;
                OnPropertyChanged(nameof(SalaryFishes));
            }
        }
        #endregion
        #region INotifyPropertyChanged Members
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

        /// <summary>
        /// پر کردن فیش های حقوقی
        /// </summary>
        public async Task Fill()
        {
            try
            {
                Waiting = true;
                // AsNoTracking returns rows that the context does not track, so later edits to
                // them are not picked up by it. The filter uses Classes.User.CompanyId as it
                // stands when Fill runs.
                var res = await new WorkTimeDatabaseEntities().vSalaryDetail.Where(x => x.CompanyId == Classes.User.CompanyId).AsNoTracking().ToArrayAsync();
                SalaryFishes = res;
            }
            catch (Exception )
            {

                // On any failure, SalaryFishes keeps its previous array and ConnectError is called
                // with null arguments.
                Classes.DatabaseOperator.ConnectError(null, null); ;
            }
            finally
            {
                // This runs on success and failure alike, so Waiting is reset once Fill finishes.
                Waiting = false;
            }
        }
    }
}
