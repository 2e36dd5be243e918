/*
 * An insurance record with year, month and person that notifies listeners through PropertyChanged
 * when any property receives a different value. Its scalars cover entry and exit dates, work days,
 * daily and monthly wages, benefit, Mashmool, total, spouse, Sanavat and three nullable
 * contribution amounts. Navigations link to a tbl_Persons, a tJobs and a collection of
 * tSubInsurance rows. Every setter runs the same sequence: compare with the backing field, return
 * on equality, store, then raise the event with the property name. The constructor seeds
 * tSubInsurance with an empty HashSet, so child rows can be added to a new record without a null
 * check.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Salary
{
    public class tInsurance:INotifyPropertyChanged
    {

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// With no handlers attached, the null-conditional skips the call. Overriding this in a
        /// subclass intercepts every notification from the setters.
        /// </summary>
        public virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }



        /// <summary>
        /// Wraps += and -= behind a flag. Passing false with a handler that was never attached
        /// changes nothing.
        /// </summary>
        public void AddPropertyChangedInstance(PropertyChangedEventHandler func, bool isAdd)
        {
            if (isAdd)
                PropertyChanged += func;
            else
                PropertyChanged -= func;
        }



        public tInsurance()
        {
            // The new set differs from the initial null, so this assignment raises
            // PropertyChanged, which only a subclass override of OnPropertyChanged can observe at
            // this point.
            this.tSubInsurance = new System.Collections.Generic.HashSet<tSubInsurance>();
        }



        public int Id
        {
            get { return _id; }
            set
            {

                if (_id == value)
                    return;
                _id = value;
                OnPropertyChanged(nameof(Id));
            }
        }



        public int Year
        {
            get { return _year; }
            set
            {

                if (_year == value)
                    return;
                _year = value;
                OnPropertyChanged(nameof(Year));
            }
        }



        public int Month
        {
            get { return _month; }
            set
            {

                if (_month == value)
                    return;
                _month = value;
                OnPropertyChanged(nameof(Month));
            }
        }



        public int PersonId
        {
            get { return _personId; }
            set
            {

                if (_personId == value)
                    return;
                _personId = value;
                OnPropertyChanged(nameof(PersonId));
            }
        }



        public DateTime EntranceDate
        {
            get { return _entranceDate; }
            set
            {

                // DateTime.Equals compares ticks only. Two values with the same ticks but a
                // different Kind count as equal and raise nothing.
                if (DateTime.Equals(_entranceDate, value))
                    return;
                _entranceDate = value;
                OnPropertyChanged(nameof(EntranceDate));
            }
        }



        public DateTime? ExitDate
        {
            get { return _exitDate; }
            set
            {

                // Nullable.Equals treats two nulls as equal and a null versus any date as
                // different, so clearing a set ExitDate raises the event once.
                if (Nullable.Equals(_exitDate, value))
                    return;
                _exitDate = value;
                OnPropertyChanged(nameof(ExitDate));
            }
        }



        public decimal WorkDays
        {
            get { return _workDays; }
            set
            {

                // decimal.Equals compares numeric value. Setting 5.0 over a stored 5 returns early
                // and keeps 5, even though the scale differs.
                if (decimal.Equals(_workDays, value))
                    return;
                _workDays = value;
                OnPropertyChanged(nameof(WorkDays));
            }
        }



        /// <summary>
        /// DailyWage, MonthWage and Total are stored independently, and no setter recomputes one
        /// from another.
        /// </summary>
        public decimal DailyWage
        {
            get { return _dailyWage; }
            set
            {

                if (decimal.Equals(_dailyWage, value))
                    return;
                _dailyWage = value;
                OnPropertyChanged(nameof(DailyWage));
            }
        }



        public decimal MonthWage
        {
            get { return _monthWage; }
            set
            {

                if (decimal.Equals(_monthWage, value))
                    return;
                _monthWage = value;
                OnPropertyChanged(nameof(MonthWage));
            }
        }



        public decimal Benefit
        {
            get { return _benefit; }
            set
            {

                if (decimal.Equals(_benefit, value))
                    return;
                _benefit = value;
                OnPropertyChanged(nameof(Benefit));
            }
        }



        public decimal Mashmool
        {
            get { return _mashmool; }
            set
            {

                if (decimal.Equals(_mashmool, value))
                    return;
                _mashmool = value;
                OnPropertyChanged(nameof(Mashmool));
            }
        }



        public decimal Total
        {
            get { return _total; }
            set
            {

                if (decimal.Equals(_total, value))
                    return;
                _total = value;
                OnPropertyChanged(nameof(Total));
            }
        }



        public decimal? EmployeeInsurance
        {
            get { return _employeeInsurance; }
            set
            {

                // Null and zero are distinct here: going from null to 0 raises the event, while
                // setting 0 again does not.
                if (Nullable.Equals(_employeeInsurance, value))
                    return;
                _employeeInsurance = value;
                OnPropertyChanged(nameof(EmployeeInsurance));
            }
        }



        public decimal? EmployerInsurance
        {
            get { return _employerInsurance; }
            set
            {

                if (Nullable.Equals(_employerInsurance, value))
                    return;
                _employerInsurance = value;
                OnPropertyChanged(nameof(EmployerInsurance));
            }
        }



        public decimal? UnemploymentInsurance
        {
            get { return _unemploymentInsurance; }
            set
            {

                if (Nullable.Equals(_unemploymentInsurance, value))
                    return;
                _unemploymentInsurance = value;
                OnPropertyChanged(nameof(UnemploymentInsurance));
            }
        }



        /// <summary>
        /// JobId and the tJobs navigation are set independently, and this class never copies a key
        /// from a navigation object. The same holds for PersonId and tbl_Persons.
        /// </summary>
        public int JobId
        {
            get { return _jobId; }
            set
            {

                if (_jobId == value)
                    return;
                _jobId = value;
                OnPropertyChanged(nameof(JobId));
            }
        }



        public decimal Spouse
        {
            get { return _spouse; }
            set
            {

                if (decimal.Equals(_spouse, value))
                    return;
                _spouse = value;
                OnPropertyChanged(nameof(Spouse));
            }
        }



        public decimal Sanavat
        {
            get { return _sanavat; }
            set
            {

                if (decimal.Equals(_sanavat, value))
                    return;
                _sanavat = value;
                OnPropertyChanged(nameof(Sanavat));
            }
        }



        public byte[] RowVersion
        {
            get { return _rowVersion; }
            set
            {

                // The array comparison is by reference, so a fresh array holding the same bytes
                // counts as a change.
                if (Equals(_rowVersion, value))
                    return;
                _rowVersion = value;
                OnPropertyChanged(nameof(RowVersion));
            }
        }



        /// <summary>
        /// object.Equals returns early for the same instance or two nulls, and otherwise defers to
        /// the target type's own Equals.
        /// </summary>
        public virtual tbl_Persons tbl_Persons
        {
            get { return _tbl_Persons; }
            set
            {

                if (Equals(_tbl_Persons, value))
                    return;
                _tbl_Persons = value;
                OnPropertyChanged(nameof(tbl_Persons));
            }
        }



        public virtual tJobs tJobs
        {
            get { return _tJobs; }
            set
            {

                if (Equals(_tJobs, value))
                    return;
                _tJobs = value;
                OnPropertyChanged(nameof(tJobs));
            }
        }



        public virtual ICollection<tSubInsurance> tSubInsurance
        {
            get { return _tSubInsurance; }
            set
            {

                // Only replacing the whole collection notifies. Adding or removing tSubInsurance
                // items inside it raises nothing from this class.
                if (Equals(_tSubInsurance, value))
                    return;
                _tSubInsurance = value;
                OnPropertyChanged(nameof(tSubInsurance));
            }
        }




        /// <summary>
        /// The fields start at their defaults: zero for numbers, DateTime.MinValue for
        /// _entranceDate, and null for _exitDate, the nullable amounts, _rowVersion and the single
        /// navigations. Only _tSubInsurance is set by the constructor.
        /// </summary>
        private int _id ;
        private int _year ;
        private int _month ;
        private int _personId ;
        private DateTime _entranceDate ;
        private DateTime? _exitDate ;
        private decimal _workDays ;
        private decimal _dailyWage ;
        private decimal _monthWage ;
        private decimal _benefit ;
        private decimal _mashmool ;
        private decimal _total ;
        private decimal? _employeeInsurance ;
        private decimal? _employerInsurance ;
        private decimal? _unemploymentInsurance ;
        private int _jobId ;
        private decimal _spouse ;
        private decimal _sanavat ;
        private byte[] _rowVersion ;
        private tbl_Persons _tbl_Persons ;
        private tJobs _tJobs ;
        private ICollection<tSubInsurance>_tSubInsurance ;




    }
}
