/*
 * Loads presence records for a chosen person, month or both, and exposes them as an observable
 * collection. Once PrecensesViewModel_PropertyChanged is hooked to this object's PropertyChanged
 * event, a change to Year, Month or DefaultPerson reloads the data through FillData. FillData
 * opens a fresh context on each call, loads the matching rows with their related data, and then
 * points Presences at that context's Local collection. Waiting is raised for the duration of the
 * load.
 */
using Salary.Models.WorkTime;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Salary.Classes;
using System.Data.Entity;
using System.Data.Entity.Migrations;
using System.Windows;
using FirstFloor.ModernUI.Presentation;

namespace Salary.ViewModels.Salaries
{
    /// <summary>
    /// مدل نمایش حضوروغیاب
    /// </summary>
    class PrecensesViewModel : NotifyPropertyChanged
    {
        /// <summary>
        /// async void lets this method serve as an event handler, and FillData's own catch keeps
        /// load failures from escaping here.
        /// </summary>
        public async void PrecensesViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(PrecensesViewModel.Year):
                case nameof(PrecensesViewModel.Month):
                // Each of the three changes starts its own reload, so setting Year and then Month
                // runs FillData twice.
                case nameof(PrecensesViewModel.DefaultPerson):
                    await FillData();
                    break;
                default:
                    break;
            }
        }

        private WorkTimeDatabaseEntities database;
        /// <summary>
        /// پایگاه داده
        /// </summary>
        public WorkTimeDatabaseEntities Database
        {
            get { return database; }
            set
            {
                if (Equals(database, value)) return;
                database = value;
                OnPropertyChanged(nameof(Database));
            }
        }

        private ObservableCollection<tbl_Presences> presences;
        /// <summary>
        /// حضوروغیاب
        /// </summary>
        public ObservableCollection<tbl_Presences> Presences
        {
            get { return presences; }
            set
            {
                if (Equals(presences, value)) return;
                presences = value;
                OnPropertyChanged(nameof(Presences));
            }
        }

        private bool waiting;
        /// <summary>
        /// وضعیت انتظار
        /// </summary>
        public bool Waiting
        {
            get { return waiting; }
            set
            {
                if (waiting == value) return;
                waiting = value;
                OnPropertyChanged(nameof(Waiting));
            }
        }

        private Months month;
        /// <summary>
        ///ماه
        /// </summary>
        public Months Month
        {
            get { return month; }
            set
            {
                if (Equals(month, value)) return;
                month = value;
                OnPropertyChanged(nameof(Month));
            }
        }

        private Int32 year;
        /// <summary>
        /// سال
        /// </summary>
        public Int32 Year
        {
            get { return year; }
            set
            {
                if (year == value) return;
                year = value;
                OnPropertyChanged(nameof(Year));
            }
        }

        private tbl_Persons _DefaultPerson;
        /// <summary>
        /// شخص پیشفرض
        /// </summary>
        public tbl_Persons DefaultPerson
        {
            get { return _DefaultPerson; }
            set
            {
                if (Equals(_DefaultPerson, value)) return;
                _DefaultPerson = value;
                OnPropertyChanged(nameof(DefaultPerson));
            }
        }
        /// <summary>
        /// پر کردن داده ها
        /// </summary>
        /// <returns></returns>
        public async Task FillData()
        {
            try
            {
                // The finally block clears Waiting on every path. That includes the early return
                // when neither Month nor DefaultPerson is set, which leaves Presences as it was.
                Waiting = true;
                // A new context is created on each call, so rows tracked by the previous context
                // are not carried over.
                this.Database = new WorkTimeDatabaseEntities();
                //اگر ماه و شخص مشخص نیست
                if (Month == null && DefaultPerson == null)
                    return;
                //فقط شخص مشخص
                else if (DefaultPerson != null && Month == null)
                {
                    // Person only: all of that person's rows are loaded with no date range and
                    // without tSubMissions.
                    await this.Database.tbl_Presences.Include(x => x.tbl_WorkTypes)
                        .Include(x => x.tbl_Persons)
                        .Where(x => x.fkPerson == DefaultPerson.pkID)
                        .LoadAsync();
                    // Local lists every tbl_Presences entity the new context tracks, here just the
                    // rows loaded above, and keeps following that context afterwards.
                    Presences = this.Database.tbl_Presences.Local;
                    return;
                }
                //اگر ماه مشخص است
                else
                {
                    var FromDate = DateTime.MinValue;
                    var ToDate = DateTime.MaxValue;
                    // The earlier checks guarantee that Month is not null here. The out arguments
                    // always replace the MinValue and MaxValue the dates were declared with.
                    DatabaseOperator.GetStartEndDate(Year, Month.pkId, out FromDate, out ToDate);
                    if (DefaultPerson != null)
                    {
                        // Both bounds are inclusive, so a row dated exactly on ToDate is loaded.
                        await this.Database.tbl_Presences
                            .Include(x => x.tbl_WorkTypes)
                            .Include(x => x.tSubMissions)
                            .Include(x => x.tbl_Persons)
                            .Where(x => x.fkPerson == DefaultPerson.pkID && x.Date >= FromDate && x.Date <= ToDate)
                            .LoadAsync();
                    }
                    //تمامی اشخاص و ماه مشحص
                    else
                    {
                        // No person is chosen, so the rows of every person in the date range are
                        // loaded.
                        await this.Database.tbl_Presences
                            .Include(x => x.tbl_WorkTypes)
                            .Include(x => x.tSubMissions)
                            .Include(x => x.tbl_Persons)
                            .Where(x => x.Date >= FromDate && x.Date <= ToDate)
                            .LoadAsync();
                    }
                }
                Presences = this.Database.tbl_Presences.Local;
            }
            catch (Exception )
            {
                // Presences is assigned only after the awaited load, so on failure it keeps its
                // previous value, and ConnectError is called with null arguments.
                Classes.DatabaseOperator.ConnectError(null, null); ;
            }
            finally { Waiting = false; }
            
        }
    }
}
