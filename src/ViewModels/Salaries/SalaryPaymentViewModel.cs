/*
 * Builds the list of per-person debts for the current user's company from the View_Dept rows. Each
 * row is copied into a new PersonDept with its TotalPayments reset to 0. FillData sets IsBusy
 * around the load and reports failures through ConnectError.
 */
using System;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using FirstFloor.ModernUI.Presentation;
using Salary.Classes;
using Salary.Models.WorkTime;

namespace Salary.ViewModels.Salaries
{
    /// <summary>
    /// مدل نمایش تسویه حساب از حقوقها
    /// </summary>
    class SalaryPaymentViewModel : NotifyPropertyChanged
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

        private ObservableCollection<Models.WorkTime.PersonDept> depts;
        /// <summary>
        /// بدهکاری های اشخاص
        /// </summary>
        public ObservableCollection<Models.WorkTime.PersonDept> Depts
        {
            get { return depts; }
            set
            {
                if (Equals(depts, value)) return;
                depts = value;
                OnPropertyChanged(nameof(Depts));
            }
        }
        /// <summary>
        /// The property is private, yet it still raises PropertyChanged when replaced, and FillData
        /// replaces it with a fresh context on every call.
        /// </summary>
        private WorkTimeDatabaseEntities dataBase;
        /// <summary>
        /// پایگاه داده
        /// </summary>
        private WorkTimeDatabaseEntities DataBase
        {
            get { return dataBase; }
            set
            {
                if (Equals(dataBase, value)) return;
                dataBase = value;
                OnPropertyChanged(nameof(DataBase));
            }
        }
        /// <summary>
        /// پر کردن داده ها
        /// </summary>
        /// <returns></returns>
        public async Task FillData()
        {
            IsBusy = true;
            try
            {
                DataBase = new WorkTimeDatabaseEntities();
                var l = await DataBase.View_Dept.Where(x => x.CompanyId == Classes.User.CompanyId).ToArrayAsync();
                // Depts is replaced before it is filled, so a bound view switches to the new,
                // empty collection first and then receives one Add notification per row. If a
                // later step throws, Depts holds only the rows copied so far.
                Depts = new ObservableCollection<Models.WorkTime.PersonDept>();
                foreach (var item in l)
                {
                    item.TotalPayments = 0;
                    // Each row becomes a new PersonDept instead of being exposed directly. For
                    // example, a row with Dept 500 and TotalSalary 2000 yields a PersonDept with
                    // the same Dept and TotalSalary and with TotalPayments 0.
                    Depts.Add(new Models.WorkTime.PersonDept()
                    {
                        BankId = item.BankId,
                        Dept = item.Dept,
                        TotalPayments = 0,
                        fkPerson = item.fkPerson,
                        FullName = item.FullName,
                        BankAccount = item.BankAccount,
                        CompanyId = item.CompanyId,
                        Mobile = item.Mobile,
                        TotalSalary = item.TotalSalary,

                    });
                }
            }
            catch (Exception)
            {
                DatabaseOperator.ConnectError(null, null); ;
            }
            finally
            {
                IsBusy = false;
            }
        }
    }
}
