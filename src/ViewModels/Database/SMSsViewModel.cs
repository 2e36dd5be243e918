/*
 * Loads sent SMS records from SMSView, newest first, into a fresh database context. It loads one
 * customer's records when a navigation parameter holds a customer id, and all records otherwise.
 * The constructor fills Statuses, which maps numeric status codes 0 to 10 to display texts.
 * SMSStructure bundles one SMSView row with an image string and a tooltip string for display.
 */
#pragma warning disable 1591

using Salary.Classes;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;

namespace Salary.ViewModels.Database
{
    class SMSsViewModel : FirstFloor.ModernUI.Presentation.NotifyPropertyChanged
    {
        #region Fields
        Dictionary<long, string> _Statuses;

        ObservableCollection<SMSStructure> _SMSs;
        bool _Waiting;

        DatabaseEntities _DataBase;
        #endregion

        #region Properties

        /// <summary>
        /// Private, so only this class reads it. Keys are long status codes, and Add throws on a
        /// repeated key, so each code can appear only once.
        /// </summary>
        Dictionary<long, string> Statuses
        {
            get { return _Statuses; }
            set
            {
                if (object.Equals(_Statuses, value))
                    return;
                _Statuses = value;
                OnPropertyChanged("Statuses");
            }
        }
        public DatabaseEntities DataBase
        {
            get { return _DataBase; }
            set
            {
                if (object.Equals(_DataBase, value))
                    return;
                _DataBase = value;
                OnPropertyChanged("DataBase");
            }
        }
        /// <summary>
        /// پیامک ها
        /// </summary>
        public ObservableCollection<SMSStructure> SMSs
        {
            get { return _SMSs; }
            set
            {
                if (object.Equals(_SMSs, value))
                    return;
                _SMSs = value;
                OnPropertyChanged("SMSs");
            }
        }
        public bool Waiting
        {
            get { return _Waiting; }
            set
            {
                if (_Waiting == value)
                    return;
                _Waiting = value;
                OnPropertyChanged("Waiting");
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// LoadAsync puts the selected rows into DataBase's local cache for SMSView. The navigation
        /// parameter must be a boxed int, and it is not cleared here. Any failure, including a bad
        /// cast, shows the connection error, and the finally clears Waiting.
        /// </summary>
        public async Task FillData()
        {
            Waiting = true;
            try
            {
                DataBase = new DatabaseEntities();
                if (DatabaseOperator.NavigationParameter != null)
                {
                    int customerId = (int)DatabaseOperator.NavigationParameter;

                    await DataBase.SMSView.Where(x => x.customerID == customerId).OrderByDescending(x => x.SendDate).LoadAsync();
                }
                else
                {
                    await DataBase.SMSView.OrderByDescending(x => x.SendDate).LoadAsync();
                }
            }
            catch
            {
                DatabaseOperator.ConnectError();
            }
            finally
            {
                Waiting = false;
            }
        }

        public SMSsViewModel()
        {
            Statuses = new Dictionary<long, string>(); ;
            Statuses.Add(0, "در صف ارسال");
            Statuses.Add(1, "ارسال شده");
            Statuses.Add(2, "در صف ارسال مخابرات");
            Statuses.Add(3, "رسيده به مخابرات");
            Statuses.Add(4, "رسيده به گوشی");
            Statuses.Add(5, "نرسيده به گوشی");
            Statuses.Add(6, "نرسيده به مخابرات");
            Statuses.Add(7, "نرسيده به مخابرات");
            Statuses.Add(8, "پيامک يافت نشد");
            Statuses.Add(9, "منقضي شده");
            Statuses.Add(10, "نا مشخص");
        }
        #endregion
    }

    /// <summary>
    /// Plain holder with no change notification, so later changes to its properties are not pushed
    /// to a bound view.
    /// </summary>
    public class SMSStructure
    {
        /// <summary>
        /// عملکرد
        /// </summary>
        public SMSView SMS { get; set; }
        /// <summary>
        /// اطلاعات نمایش
        /// </summary>
        public string Image { get; set; }
        public string Tooltip { get; set; }
    }
}
