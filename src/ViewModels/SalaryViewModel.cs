using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using FirstFloor.ModernUI.Presentation;
using Salary.Classes;
using Salary.Classes.Salaries;
using Salary.Models;
using System.Windows.Threading;

namespace Salary.ViewModels
{
    /// <summary>
    /// مدل نمایش ثبت و ویرایش فیش حقوقی
    /// </summary>
    public class SalaryViewModel : NotifyPropertyChanged
    {
        /// <summary>
        /// Whether edits reported by the form recompute the totals; off until the dialog has
        /// loaded, so the values bound at load time leave the stored figures alone.
        /// </summary>
        private bool trackChanges;

        /// <summary>
        /// Holidays of the salary's month, kept with the month and start date they were read for.
        /// </summary>
        private List<tbl_Holidays> holidays;
        private (int Year, int Month, DateTime? StartWork) holidaysOf;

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

        private bool inAdding;
        /// <summary>
        /// در حال افزودن فیش جدید
        /// </summary>
        public bool InAdding
        {
            get { return inAdding; }
            set
            {
                if (inAdding == value) return;
                inAdding = value;
                OnPropertyChanged(nameof(InAdding));
            }
        }

        private tbl_Salaries salary;
        /// <summary>
        /// فیش حقوقی
        /// </summary>
        public tbl_Salaries Salary
        {
            get { return salary; }
            set
            {
                if (Equals(salary, value)) return;
                salary = value;
                OnPropertyChanged(nameof(Salary));
            }
        }

        private List<tbl_Persons> persons;
        /// <summary>
        /// اشخاص شرکت
        /// </summary>
        public List<tbl_Persons> Persons
        {
            get { return persons; }
            set
            {
                if (Equals(persons, value)) return;
                persons = value;
                OnPropertyChanged(nameof(Persons));
            }
        }

        private List<Months> months;
        /// <summary>
        /// ماه ها
        /// </summary>
        public List<Months> Months
        {
            get { return months; }
            set
            {
                if (Equals(months, value)) return;
                months = value;
                OnPropertyChanged(nameof(Months));
            }
        }

        private int hoghogh;
        /// <summary>
        /// حقوق
        /// </summary>
        public int Hoghogh
        {
            get { return hoghogh; }
            set
            {
                if (hoghogh == value) return;
                hoghogh = value;
                OnPropertyChanged(nameof(Hoghogh));
            }
        }

        private int ezafekar;
        /// <summary>
        /// اضافه کار
        /// </summary>
        public int Ezafekar
        {
            get { return ezafekar; }
            set
            {
                if (ezafekar == value) return;
                ezafekar = value;
                OnPropertyChanged(nameof(Ezafekar));
            }
        }

        private int mission;
        /// <summary>
        /// حق ماموریت
        /// </summary>
        public int Mission
        {
            get { return mission; }
            set
            {
                if (mission == value) return;
                mission = value;
                OnPropertyChanged(nameof(Mission));
            }
        }

        private int adds;
        /// <summary>
        /// جمع مزایا
        /// </summary>
        public int Adds
        {
            get { return adds; }
            set
            {
                if (adds == value) return;
                adds = value;
                OnPropertyChanged(nameof(Adds));
            }
        }

        private int dec;
        /// <summary>
        /// جمع کسورات
        /// </summary>
        public int Dec
        {
            get { return dec; }
            set
            {
                if (dec == value) return;
                dec = value;
                OnPropertyChanged(nameof(Dec));
            }
        }

        private int total;
        /// <summary>
        /// خالص پرداختی
        /// </summary>
        public int Total
        {
            get { return total; }
            set
            {
                if (total == value) return;
                total = value;
                OnPropertyChanged(nameof(Total));
            }
        }

        /// <summary>
        /// پر کردن داده ها: the company's persons (with their worker type and shift) and the
        /// months. A person no longer active stays in the list when the salary is theirs.
        /// </summary>
        public async Task FillData()
        {
            try
            {
                var personId = Salary?.fkPerson ?? 0;
                Persons = await Database.tbl_Persons
                    .Include(x => x.tbl_WorkerType)
                    .Include(x => x.tbl_WorkShift)
                    .Where(x => x.CompanyId == User.CompanyId && (x.IsActive || x.pkID == personId))
                    .OrderBy(x => x.FullName)
                    .ToListAsync();
                Months = await Database.Months.OrderBy(x => x.pkId).ToListAsync();
            }
            catch (Exception)
            {
                DatabaseOperator.ConnectError();
            }
        }

        /// <summary>
        /// Switches on or off whether the form's edits recompute the totals.
        /// </summary>
        public void AddSalaryPropertyChanged(bool isAdd)
        {
            trackChanges = isAdd;
        }

        /// <summary>
        /// محاسبه جمع ها. Without inputsChanged the stored figures are shown as they are; with it
        /// (an edit while tracking is on) the insurance share and its base are first computed again
        /// from the person's worker type and shift by the salary rules. An input reports its
        /// change before its binding has written the new value to the salary, so that case runs
        /// once the dispatcher has finished the bindings.
        /// </summary>
        public void CalculateTotals(object sender, bool inputsChanged = false)
        {
            if (Salary == null || (inputsChanged && !trackChanges))
                return;
            if (inputsChanged)
                Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => Calculate(true)));
            else
                Calculate(false);
        }

        private void Calculate(bool inputsChanged)
        {
            var person = Persons?.FirstOrDefault(x => x.pkID == Salary.fkPerson);
            // The month's bounds come from the Persian calendar, which knows years 1 to 9378 only.
            if (inputsChanged && person?.tbl_WorkerType != null && person.tbl_WorkShift != null &&
                Salary.Year >= 1 && Salary.Year <= 9378 && Salary.Month >= 1 && Salary.Month <= 12)
            {
                try
                {
                    var (totalInsurance, baseInsurace) = Salary.CalcInsurance(GetHolidays(), person.tbl_WorkerType, person.tbl_WorkShift);
                    if (Salary.Insurance != totalInsurance || Salary.MashmoolBimeh != baseInsurace)
                    {
                        Salary.Insurance = totalInsurance;
                        Salary.MashmoolBimeh = baseInsurace;
                        // tbl_Salaries raises no change events, so the form reads the salary again.
                        OnPropertyChanged(nameof(Salary));
                    }
                }
                catch (Exception)
                {
                    DatabaseOperator.ConnectError();
                }
            }

            Adds = Salary.CalcAdds(out int hoghoghValue, out _, out int ezafekarValue, out int missionValue, out _);
            Hoghogh = hoghoghValue;
            Ezafekar = ezafekarValue;
            Mission = missionValue;
            Dec = Salary.CalcDecs();
            Total = Adds - Dec;
        }

        /// <summary>
        /// محاسبه کارکرد from the person's presences in the salary's month: work days, overtime (or,
        /// for hourly staff, worked hours), holiday work, mission hours inside and outside the shift
        /// and mission days, then the mission wage by the salary rules. Runs on a pool thread, so
        /// it touches no control; the form reads the salary again at the end.
        /// </summary>
        public void CalculateWorkTimes()
        {
            if (Salary == null || Salary.fkPerson == 0)
                return;
            try
            {
                var person = Database.tbl_Persons.Include(x => x.tbl_WorkShift).Include(x => x.tbl_WorkerType).First(x => x.pkID == Salary.fkPerson);
                Salary.PersonStartWork = person.EntranceDate;
                Salary.InsuranceType = person.tbl_WorkerType.InsuranceType;
                var shift = person.tbl_WorkShift;
                var karSaati = shift.KarSaati == true;
                var (minDate, maxDate) = Salary.CalcMinAndMaxDate(Salary.PersonStartWork);
                var presences = Database.tbl_Presences.Include(x => x.tSubMissions)
                    .Where(x => x.fkPerson == Salary.fkPerson && x.Date >= minDate && x.Date <= maxDate)
                    .ToList();
                var monthHolidays = GetHolidays();
                var subMissionTypes = Database.tSubMissionTypes.OrderBy(x => x.Id).ToList();

                bool IsHoliday(tbl_Presences p) => p.Date.DayOfWeek == DayOfWeek.Friday || monthHolidays.Any(h => h.Date.Date == p.Date.Date);

                // Mission days: runs of out-of-state and foreign mission days.
                Salary.OutStateMissionDay = SalaryExtensions.CalculateMission(presences.Where(x => x.fkWorkType == (int)WorkTypes.MissionOutState).ToList(), monthHolidays, karSaati).MissionDays;
                Salary.OutCountryMissionDays = SalaryExtensions.CalculateMission(presences.Where(x => x.fkWorkType == (int)WorkTypes.MissionOutCounty).ToList(), monthHolidays, karSaati).MissionDays;

                // Mission hours inside the province, split by sub-mission type and by whether they
                // fall inside the shift.
                var subMissions = new List<tSubMissions>();
                foreach (var item in presences.Where(x => x.fkWorkType == (int)WorkTypes.MissionInState))
                    item.AddSubMission(subMissions);
                double InOfficeHours(int typeIndex)
                {
                    if (typeIndex >= subMissionTypes.Count)
                        return 0;
                    var ofType = subMissions.Where(x => x.fkType == subMissionTypes[typeIndex].Id).ToList();
                    return ofType.Sum(x => SalaryCalculator.CalculateHours(x.Start, x.End)) -
                           SalaryCalculator.CalculateOutWork(ofType, shift.EntranceTime, shift.ExitTime);
                }
                Salary.InOfficeTimeMissionHours = (int)Math.Ceiling(InOfficeHours(0));
                Salary.InOfficeTimeMissionHoursOnWay = (int)Math.Ceiling(InOfficeHours(1));
                Salary.InOfficeTimeMissionHoursRest = (int)Math.Ceiling(InOfficeHours(2));
                Salary.OutOfficeTimeMissionHours = (int)Math.Ceiling(SalaryCalculator.CalculateOutWork(subMissions, shift.EntranceTime, shift.ExitTime));

                var inOffice = presences.Where(x => x.fkWorkType == (int)WorkTypes.InOffice).ToList();
                if (karSaati)
                {
                    // Hourly staff: OverTimeHours holds every worked hour, with out-of-state and
                    // foreign mission days counted as full working days.
                    Salary.OverTimeHours = SalaryCalculator.CalculateSumOfWork(inOffice, WorkTypes.InOffice) + Salary.CalcHoursOfMissionForKarSaati();
                    Salary.JomeKariHours = 0;
                    Salary.WorkDays = (double)Salary.GetWorkDays(monthHolidays, (InsuranceTypes)Salary.InsuranceType, true, false);
                }
                else
                {
                    // Monthly staff: overtime is the time outside the shift on working days (the
                    // weekend times on Thursdays); work on Fridays and holidays is holiday work.
                    var workDays = inOffice.Where(x => !IsHoliday(x)).ToList();
                    Salary.OverTimeHours = (int)Math.Ceiling(
                        SalaryCalculator.CalculateOutWork(workDays.Where(x => x.Date.DayOfWeek != DayOfWeek.Thursday), shift.EntranceTime, shift.ExitTime) +
                        SalaryCalculator.CalculateOutWork(workDays.Where(x => x.Date.DayOfWeek == DayOfWeek.Thursday), shift.EntranceTimeWeekend, shift.ExitTimeWeekend));
                    Salary.JomeKariHours = SalaryCalculator.CalculateSumOfWork(inOffice.Where(IsHoliday).ToList(), WorkTypes.InOffice);
                    // The days of the month from the start of work, less leave without wage
                    // counted in working days of WorkingHours hours.
                    var days = (maxDate.Date - minDate.Date).TotalDays + 1;
                    var withoutWage = SalaryCalculator.CalculateSumOfWork(presences, WorkTypes.LeaveWithoutWage);
                    Salary.WorkDays = Math.Max(0, days - (double)withoutWage / SalaryExtensions.WorkingHours);
                }

                Salary.Mission = Salary.CalcMission(subMissions, subMissionTypes, karSaati);
                OnPropertyChanged(nameof(Salary));
            }
            catch (Exception)
            {
                DatabaseOperator.ConnectError();
            }
        }

        /// <summary>
        /// پر کردن مقادیر from the person's worker type, shift and record: wages, the allowances
        /// (in proportion to the days worked), the insurance type and the fixed allowances, the
        /// person's dates and job, the hourly mission wage and the month's mission costs.
        /// </summary>
        public async Task FillSalaryValues()
        {
            if (Salary == null || Salary.fkPerson == 0)
                return;
            try
            {
                var person = await Database.tbl_Persons
                    .Include(x => x.tbl_WorkerType)
                    .Include(x => x.tbl_WorkShift)
                    .FirstAsync(x => x.pkID == Salary.fkPerson);
                var workerType = person.tbl_WorkerType;
                var karSaati = person.tbl_WorkShift.KarSaati == true;

                Salary.KarSaati = karSaati;
                Salary.InsuranceType = workerType.InsuranceType;
                Salary.DailyWage = workerType.DailyWage;
                Salary.OvertimeWage = workerType.OvertimeWage;
                Salary.Sanavat = workerType.Sanavat;
                Salary.OutCityMissionWage = SalaryExtensions.MissionWage(karSaati, workerType, false);
                Salary.House = Salary.CalcDayRelatedAdds(workerType.HOUSE);
                Salary.Bon = Salary.CalcDayRelatedAdds(workerType.BON);
                Salary.Spouse = Salary.CalcDayRelatedAdds(workerType.Spouse);
                Salary.Aelemandi = Salary.CalcDayRelatedAdds(workerType.Aelemandi);
                Salary.Benefit = Salary.CalcDayRelatedAdds(workerType.Benefit);
                Salary.Transportation = Salary.CalcDayRelatedAdds(workerType.Transport);
                Salary.FixSpouse = workerType.Spouse;
                Salary.FixSanavat = workerType.Sanavat;
                Salary.FixAelemandi = workerType.Aelemandi;
                Salary.PersonStartWork = person.EntranceDate;
                Salary.PersonEntranceDate = person.EntranceDate;
                Salary.PersonJobId = person.JobId;
                Salary.MissionCosts = await Salary.CalcMissionCosts(Database);
                OnPropertyChanged(nameof(Salary));
            }
            catch (Exception)
            {
                DatabaseOperator.ConnectError();
            }
        }

        /// <summary>
        /// The month's holidays, read again only when the year, month or start of work changed.
        /// </summary>
        private List<tbl_Holidays> GetHolidays()
        {
            var key = (Salary.Year, Salary.Month, Salary.PersonStartWork);
            if (holidays == null || holidaysOf != key)
            {
                holidays = Salary.HolidaysOfMonth(Database, Salary.PersonStartWork);
                holidaysOf = key;
            }
            return holidays;
        }
    }
}
