/*
 * Computes pay, deduction, mission and insurance figures for a tbl_Salaries row of a Persian year
 * and month. HolidaysOfMonth supplies the company's holidays in the month's date range.
 * GetWorkDays, CalcMashmoolBimeh and CalcInsurance build on those holidays in that order.
 * CalculateMission turns presence rows into mission days and encouragement leave, and CalcMission
 * picks a mission pay formula by User.CompanyId. The methods read the static User.CompanyId and
 * User.MinDailyWage. CalcInsurance briefly changes the tbl_WorkerType it is given, so that object
 * must not be used elsewhere during the call.
 */
using System.Data.Entity;
using Salary.Models;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;

namespace Salary.Classes.Salaries
{
    public static class SalaryExtensions
    {
        /// <summary>
        /// Noon threshold in CalculateMission: inside a run of several days, a day counts only if
        /// the person entered by 12:00 and left at or after 12:00.
        /// </summary>
        public static readonly TimeSpan DayMissionAproveExitTime = new TimeSpan(12, 0, 0);
        /// <summary>
        /// End-of-day time up to which a mission starting in the afternoon earns encouragement
        /// leave hours.
        /// </summary>
        public static readonly TimeSpan DayFinishForMisson = new TimeSpan(19, 0, 0);
        public const double TotalInsuranceCoef = 0.3;
        /// <summary>
        /// Cap multiplier on User.MinDailyWage for the insurable daily wage
        /// (GetDailyWageForInsurace).
        /// </summary>
        public const int MaxDailyWageCoef = 7;

        public const float InStateWageCoef = 0.3f;
        public const int BenefitCoefInMissionKarSaati = 150;

        public const int WorkingHours = 9;
        public const float ShenavariHours = 0.5f;

        public static (DateTime MinDate, DateTime MaxDate) CalcMinAndMaxDate(this tbl_Salaries salary, DateTime? startWork)
        {
            var pc = new PersianCalendar();
            int daysInMonth = pc.GetDaysInMonth(salary.Year, salary.Month);
            // Year and month are Persian calendar values, so the range runs from the first to the
            // last Persian day of that month. maxDate ends at 23:59:59 so that timed entries on
            // the last day are included.
            var minDate = new DateTime(salary.Year, salary.Month, 1, pc);
            var maxDate = new DateTime(salary.Year, salary.Month, daysInMonth, 23, 59, 59, pc);
            if (startWork != null)
                minDate = minDate > startWork ? minDate : startWork.Value;
            return (minDate, maxDate);
        }

        public static int CalcHoursOfMissionForKarSaati(this tbl_Salaries salary)
        {
            // Each out-of-state or out-of-country mission day is valued at WorkingHours (9) hours.
            return (salary.OutStateMissionDay + salary.OutCountryMissionDays) * WorkingHours;
        }

        public static List<tbl_Holidays> HolidaysOfMonth(this tbl_Salaries salary, WorkTimeDatabaseEntities db, DateTime? startWork)
        {
            var (minDate, maxDate) = CalcMinAndMaxDate(salary, startWork);
            return db.tbl_Holidays
                .Where(x => x.Date >= minDate && x.Date <= maxDate && x.CompanyId == User.CompanyId)
                .OrderBy(x => x.Date)
                .ToList();

        }

        /// <summary>
        /// Converts hours worked into days. Mission hours are first removed from OverTimeHours. The
        /// rest is divided by the month's non-holiday hours at 9 per day, scaled to the month's
        /// length, and rounded up. Mission days are then added back. Example: 30-day month, 2
        /// holidays, OverTimeHours 126, one out-of-state day: (126 − 9) / 252 × 30 ≈ 13.93, ceiling
        /// 14, plus 1 gives 15. The result never exceeds the days in the month.
        /// </summary>
        private static double CalcSaatiWorkDays(tbl_Salaries salary, List<tbl_Holidays> holidays)
        {
            var hoursOfMission = CalcHoursOfMissionForKarSaati(salary);
            var daysInMonth = DatabaseOperator.GetNoDaysInMonth(salary.Year, salary.Month);
            var totalHours = (daysInMonth - holidays.Count) * 9;
            var days = ((double)salary.OverTimeHours - hoursOfMission) / totalHours;
            days *= daysInMonth;
            days = Math.Ceiling(days);
            days += salary.OutStateMissionDay + salary.OutCountryMissionDays;
            if (days > daysInMonth)
                return daysInMonth;
            return days;
        }

        public static decimal GetWorkDays(this tbl_Salaries salary, List<tbl_Holidays> holidays, InsuranceTypes insuranceType, bool karSaati, bool forInsuranceList)
        {
            // Only KarSaati workers have work days derived from hours; everyone else uses the
            // stored WorkDays.
            if (karSaati)
            {
                // For the insurance list, no insurance gives 0, Fix gives the full month, and
                // Variable gives the hour-based figure.
                if (forInsuranceList)
                {
                    switch (insuranceType)
                    {
                        case InsuranceTypes.WithoutInsurace:
                            return 0;
                        case InsuranceTypes.Fix:
                            return DatabaseOperator.GetNoDaysInMonth(salary.Year, salary.Month);
                        case InsuranceTypes.Variable:
                            return (decimal)CalcSaatiWorkDays(salary, holidays);
                        default:
                            return 0;
                    }
                }
                else
                    return (decimal)CalcSaatiWorkDays(salary, holidays);
            }
            return (decimal)salary.WorkDays;
        }

        public static async Task<int> CalcMissionCosts(this tbl_Salaries salary, WorkTimeDatabaseEntities db)
        {
            var costs = db.tbl_MissionCost.Where(x => x.PersonId == salary.fkPerson && salary.Month == x.Month && salary.Year == x.Year);
            // Checks for rows first so SumAsync never runs on an empty set, which Entity Framework
            // cannot turn into an int. This costs two queries.
            if (await costs.AnyAsync())
                return await costs.SumAsync(x => x.Cost);
            return 0;
        }

        public static bool HasItem<T>(this IEnumerable<T> d)
        {
            return d != null && d.Any();
        }

        /// <summary>
        /// Returns the sum of every addition on the salary. The computed parts are also handed back
        /// through the out parameters so callers can show them separately. mission is taken as
        /// stored, not recalculated. Car pay is CarCostPerKilometer times CarKilometer.
        /// </summary>
        public static int CalcAdds(this tbl_Salaries salary,
                                    out int hoghogh, out int sanavat, out int ezafekar, out int mission, out int jomeKari)
        {
            hoghogh = salary.CalcHoghogh();
            sanavat = salary.CalcSanavat();
            ezafekar = salary.CalcEzafekar();
            jomeKari = salary.CalcJomeKari();
            mission = salary.Mission;
            return salary.MissionCosts + hoghogh + sanavat + ezafekar + mission +
                salary.Bon + salary.BuyLeaves + salary.CarCostPerKilometer * salary.CarKilometer +
                salary.Eidy + salary.House + salary.OtherAdds + salary.Reward + salary.Transportation + salary.Aelemandi +
                salary.Spouse + salary.Benefit + salary.MealAllowance + salary.Karaneh + jomeKari;
        }

        public static int CalcDecs(this tbl_Salaries salary)
        {
            return salary.Insurance + salary.Loan + salary.JarimehTaakhir + salary.OtherPenalty + salary.Tax + salary.Mosaedi + salary.BimehTakmili;
        }

        public static int MissionWage(bool isKarSaati, tbl_WorkerType workerType, bool isDaily)
        {
            // Benefit divided by 150 is truncated to whole thousands by integer division, then
            // OvertimeWage is added. Example: Benefit 1,000,000 gives 6,666, truncated to 6,000,
            // plus OvertimeWage.
            int SaatiRough() => (workerType.Benefit / BenefitCoefInMissionKarSaati) / 1000 * 1000 + workerType.OvertimeWage;

            if (!isKarSaati)
            {
                // Monthly total from 30 daily wages plus the monthly allowances. The daily rate is
                // that total / 30; the hourly rate is total / 176 × 0.3.
                int totalMonthSalary = (workerType.DailyWage * 30) + workerType.BON + workerType.HOUSE + workerType.Spouse + workerType.Benefit + workerType.Aelemandi;
                if (isDaily)
                    return totalMonthSalary / 30;
                return (int)((totalMonthSalary / 176.0) * InStateWageCoef);
            }

            if (isDaily)
                return SaatiRough() * 5;
            return (int)(SaatiRough() * InStateWageCoef);
        }

        public static MissionResult CalculateMission(List<tbl_Presences> missions, List<tbl_Holidays> tblHolidays, bool karSaati)
        {
            var missionsResult = new MissionResult();
            if (missions == null || missions.Count == 0)
                return missionsResult;

            // Sorting is required because runs are found by comparing each row's Date with the
            // previous row's Date plus one day.
            missions = missions.OrderBy(x => x.Date).ToList();

            var holidays = tblHolidays?.Select(x => x.Date).ToList() ?? new List<DateTime>();
            for (int i = 0; i < missions.Count; i++)
            {
                int subCount = i;
                int sizeCount = 1;
                // Advances i to the end of the current run of consecutive dates, so the outer loop
                // continues at the first row after the run. Dates must match exactly, so rows with
                // different times of day break a run.
                while (i + 1 < missions.Count)
                {
                    if (missions[i + 1].Date == missions[i].Date.AddDays(1))
                    {
                        sizeCount++;
                        i++;
                    }
                    else
                        break;
                }

                var listMission = missions.GetRange(subCount, sizeCount);
                var mCount = 0;
                foreach (var item in listMission)
                {
                    // A single-day mission always counts. Inside a longer run a day counts only if
                    // it spans noon. Counted days on a listed holiday or a Friday also raise
                    // WorkDaysInHolidays.
                    if (sizeCount == 1
                            || (item.ExitTime >= DayMissionAproveExitTime &&
                                item.EntranceTime <= DayMissionAproveExitTime))
                    {
                        mCount++;
                        if (holidays.Contains(item.Date.Date) || item.Date.DayOfWeek == DayOfWeek.Friday)
                            missionsResult.WorkDaysInHolidays++;
                    }
                }

                if (!karSaati)
                {
                    // Every full six mission days earns one encouragement leave day, and the
                    // remainder earns that many hours. Example: 13 days gives 2 days and 1 hour.
                    // KarSaati workers get neither.
                    if (mCount >= 6)
                    {
                        missionsResult.EncouragementLeaveDays += mCount / 6;
                        missionsResult.EncouragementLeaveHours += mCount % 6;
                    }
                    else
                        missionsResult.EncouragementLeaveHours += mCount;
                }

                var lastItem = listMission.Last();
                // If the run ends with an exit before noon: an exit before 06:00 adds the hours
                // between entrance and exit, any other morning exit adds a whole leave day.
                if (lastItem.ExitTime < DayMissionAproveExitTime)
                {
                    var diff = lastItem.ExitTime - lastItem.EntranceTime;
                    if (lastItem.ExitTime < new TimeSpan(6, 0, 0))
                    {
                        missionsResult.EncouragementLeaveHours += diff.TotalHours;
                    }
                    else
                    {
                        missionsResult.EncouragementLeaveDays += 1;
                    }
                }

                var item2 = listMission.First();
                // A run starting between 12:00 and 19:00 earns the hours up to 19:00, e.g.
                // entrance at 15:00 adds 4 hours. For a one-day run, first and last are the same
                // row, so both checks apply to it.
                if (item2.EntranceTime <= DayFinishForMisson &&
                    item2.EntranceTime >= DayMissionAproveExitTime)
                {
                    missionsResult.EncouragementLeaveHours += (DayFinishForMisson - item2.EntranceTime).TotalHours;
                }

                missionsResult.MissionDays += mCount;
            }

            return missionsResult;
        }

        public static int CalcMission(this tbl_Salaries salary, ICollection<tSubMissions> subMissions, List<tSubMissionTypes> subMissionTypes, bool isKarSaati)
        {
            if (User.CompanyId == 2)
                return salary.CalcMissionSarir(subMissions, subMissionTypes, isKarSaati);
            return salary.CalcMissionOmega();
        }

        public static void AddSubMission(this tbl_Presences work, List<tSubMissions> subMissions)
        {
            // A presence without sub-missions is treated as one sub-mission of type 1 covering its
            // whole entrance-to-exit span.
            if (work.tSubMissions == null || work.tSubMissions.Count == 0)
            {
                subMissions.Add(new tSubMissions { fkType = 1, Start = work.EntranceTime, End = work.ExitTime });
                return;
            }
            subMissions.AddRange(work.tSubMissions);
        }

        private static int CalcMissionSarir(this tbl_Salaries salary, ICollection<tSubMissions> subMissions, List<tSubMissionTypes> subMissionTypes, bool isKarSaati)
        {
            double missionHours = 0;
            foreach (var item in subMissions)
            {
                var hh = SalaryCalculator.CalculateHours(item.Start, item.End);
                // Each sub-mission's hours are weighted by its type's Coeficient. First throws if
                // a sub-mission's fkType is missing from subMissionTypes.
                missionHours += hh * subMissionTypes.First(x => x.Id == item.fkType).Coeficient;
            }

            if (!isKarSaati)
            {
                // The office-time deduction uses the coefficients of the first three types ordered
                // by Id, so at least three types must exist. Those hours are priced at DailyWage /
                // 8.5 per hour and subtracted from the mission pay.
                var ary = subMissionTypes.OrderBy(x => x.Id).Select(x => x.Coeficient).ToArray();
                var decMissionHours = salary.InOfficeTimeMissionHours * ary[0] +
                                        salary.InOfficeTimeMissionHoursOnWay * ary[1] +
                                        salary.InOfficeTimeMissionHoursRest * ary[2];
                return (int)(missionHours * salary.OutCityMissionWage) -
                    (int)(decMissionHours * (salary.DailyWage / 8.5));
            }

            return (int)(missionHours * salary.OutCityMissionWage);
        }

        private static int CalcMissionOmega(this tbl_Salaries salary)
        {
            // Out-of-office-time mission hours count double against in-office-time hours.
            return salary.OutCityMissionWage *
                (salary.InOfficeTimeMissionHours + salary.OutOfficeTimeMissionHours * 2);
        }

        public static int CalcSanavat(this tbl_Salaries salary)
        {
            return (int)(salary.Sanavat * salary.WorkDays);
        }

        public static int CalcHoghogh(this tbl_Salaries salary)
        {
            return (int)(salary.WorkDays * salary.DailyWage);
        }

        public static int CalcEzafekar(this tbl_Salaries salary)
        {
            return (salary.OverTimeHours) * salary.OvertimeWage;
        }

        public static int CalcJomeKari(this tbl_Salaries salary)
        {
            return (salary.JomeKariHours) * salary.JomeKaryWage;
        }

        public static int GetDailyWageForInsurace(this tbl_Salaries salary)
        {
            // The insurable daily wage is capped at MaxDailyWageCoef (7) times User.MinDailyWage.
            return Math.Min(salary.DailyWage, MaxDailyWageCoef * User.MinDailyWage);
        }

        private static int CalcMazayaMashmoolBimeh(this tbl_Salaries salary)
        {
            return salary.Benefit + salary.Transportation + salary.Spouse + salary.Bon + salary.House;
        }

        public static int CalcMashmoolBimeh(this tbl_Salaries salary, List<tbl_Holidays> holidays, tbl_WorkerType workerType, bool IsKarSaati)
        {
            var pc = new PersianCalendar();
            int daysInMonth = pc.GetDaysInMonth(salary.Year, salary.Month);

            double r;
            InsuranceTypes insuranceType = (InsuranceTypes)workerType.InsuranceType;
            if (!IsKarSaati)
            {
                switch (insuranceType)
                {
                    case InsuranceTypes.WithoutInsurace:
                    default:
                        r = 0;
                        break;
                    case InsuranceTypes.Fix:
                        // WorkDays is rounded up before multiplying, e.g. 20.5 days is insured as
                        // 21.
                        r = workerType.Insurance * Math.Ceiling(salary.WorkDays);
                        break;
                    case InsuranceTypes.Variable:
                        r = salary.CalcHoghogh() + salary.CalcEzafekar() + salary.CalcSanavat() + salary.CalcJomeKari() + salary.CalcMazayaMashmoolBimeh();
                        break;
                }
            }
            else
            {
                // KarSaati work days come from GetWorkDays in insurance-list mode: the full month
                // for Fix, and the hour-based figure for Variable.
                var workDay = salary.GetWorkDays(holidays, insuranceType, IsKarSaati, true);
                switch (insuranceType)
                {
                    case InsuranceTypes.WithoutInsurace:
                    default:
                        r = 0;
                        break;
                    case InsuranceTypes.Fix:
                        // Fix: the per-day insurance plus Sanavat over the work days, plus the
                        // worker type's monthly allowances.
                        r = (double)(workDay * (decimal)(workerType.Insurance + salary.Sanavat)) + workerType.BON + workerType.HOUSE + workerType.Benefit + workerType.Transport + workerType.Spouse;
                        break;
                    case InsuranceTypes.Variable:
                        // Variable KarSaati leaves out the CalcHoghogh and CalcJomeKari parts that
                        // the non-KarSaati Variable case includes.
                        r = salary.CalcEzafekar() + salary.CalcSanavat() + salary.CalcMazayaMashmoolBimeh();
                        break;
                }
            }
            r = Math.Ceiling(r);

            // The result is rounded up and capped at MaxMonthWage for the whole month, e.g. 31
            // days gives 217 × User.MinDailyWage.
            return (int)Math.Min(MaxMonthWage(daysInMonth), r);
        }

        public static int MaxMonthWage(double workDays) => (int)(workDays * 7 * User.MinDailyWage);

        public static (int totalInsurance, int baseInsurace) CalcInsurance(this tbl_Salaries salary, List<tbl_Holidays> holidays, tbl_WorkerType workerType, tbl_WorkShift workShift)
        {
            InsuranceTypes insuranceType = (InsuranceTypes)workerType.InsuranceType;
            var karSaati = workShift.KarSaati == true;
            if (insuranceType == InsuranceTypes.WithoutInsurace)
                return (0, 0); // No insurance charges if the person has no insurance.
            if (!karSaati || (karSaati && insuranceType == InsuranceTypes.Variable))
            {
                var baseInsurace = salary.CalcMashmoolBimeh(holidays, workerType, karSaati);
                // The employee share is 7% of the insurable base, rounded up.
                int totalInsurance = (int)Math.Ceiling(baseInsurace * 0.07);

                return (totalInsurance, baseInsurace);
            }

            // For KarSaati with Fix insurance, the variable base is computed by switching the
            // worker type to Variable and restoring it before the Fix base is computed. The
            // restore must happen first, or the second call would also use Variable. The total is
            // 7% of the variable base plus TotalInsuranceCoef of the difference. Example: variable
            // 10,000,000 and fix 15,000,000 give 700,000 + 1,500,000 = 2,200,000.
            var defaultInsuranceType = workerType.InsuranceType;
            workerType.InsuranceType = (int)InsuranceTypes.Variable;
            var variableBaseInsurance = salary.CalcMashmoolBimeh(holidays, workerType, karSaati);
            workerType.InsuranceType = defaultInsuranceType;

            var fixBaseInsurance = salary.CalcMashmoolBimeh(holidays, workerType, karSaati);
            var totalFixInsurace = (int)Math.Ceiling(variableBaseInsurance * 0.07 + (fixBaseInsurance - variableBaseInsurance) * TotalInsuranceCoef);

            return (totalFixInsurace, variableBaseInsurance);
        }

        public static decimal CalcInsuranceDailyWage(this tbl_Salaries salary, tPartTimePersonsMinWage partTimePersonsMinWage)
        {
            switch ((InsuranceTypes)salary.InsuranceType)
            {
                case InsuranceTypes.WithoutInsurace:
                    return 0;
                case InsuranceTypes.Fix:
                    return salary.Insurance;
                case InsuranceTypes.Variable:
                    if (salary.KarSaati)
                    {
                        // The floor is the person-specific minimum when one is given, otherwise
                        // User.MinDailyWage; four hours of OvertimeWage counts as a day.
                        var minInsuranceDailyWage = partTimePersonsMinWage == null ? User.MinDailyWage : partTimePersonsMinWage.MinInsuranceDailyWage;
                        return Math.Max(salary.OvertimeWage * 4, minInsuranceDailyWage);
                    }
                    return salary.GetDailyWageForInsurace();
                default:
                    return 0;
            }
        }

        public static int CalcDayRelatedAdds(this tbl_Salaries salary, int addItem)
        {
            var workDays = salary.WorkDays;
            var daysOfMonth = DatabaseOperator.GetNoDaysInMonth(salary.Year, salary.Month);
            // The addition is prorated by the share of the month worked, capped at 1 and rounded
            // up. Example: 15 of 30 days on 1,000,001 gives 500,001.
            var prortion = Math.Min(1.0, workDays / daysOfMonth);
            return (int)Math.Ceiling(addItem * prortion);
        }
    }
}
