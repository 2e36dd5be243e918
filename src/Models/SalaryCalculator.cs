/*
 * Turns clock-in and clock-out time spans into payroll hours. CalculateHours is the shared
 * building block. The public CalculateOutWork overloads turn presences or sub-missions into
 * WorkHour intervals and pass them to the private overload, which clips each interval against a
 * start–finish window. CalculateSumOfWork totals one work type, and the late-arrival pair first
 * scales hours into a coefficient and then prices it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Salary.Models
{
    public static class SalaryCalculator
    {
        public static int CalculateSumOfWork(List<tbl_Presences> presences, WorkTypes workType)
        {
            // Filters by work type, sums each presence's hours, then rounds the total up, so 3.5 +
            // 4.25 = 7.75 becomes 8; an empty or unmatched list gives 0.
            return (int)Math.Ceiling(presences.Where(x => x.fkWorkType == (int)workType).Select(x => CalculateHours(x.EntranceTime, x.ExitTime)).Sum());
        }

        /// <summary>
        /// Counts the hours of each interval that fall before startTime or after finishTime, in two
        /// separate passes over workHours.
        /// </summary>
        static double CalculateOutWork(IEnumerable<WorkHour> workHours, TimeSpan startTime, TimeSpan finishTime)
        {
            double d = 0;

            // First pass: an interval crossing startTime counts only up to startTime, and one
            // ending at or before it counts whole; intervals starting at or after startTime add
            // nothing here.
            foreach (var item in workHours)
            {

                if (item.Start < startTime)
                {
                    if (item.End > startTime)
                    {
                        d += CalculateHours(item.Start, startTime);
                    }
                    else
                    {
                        d += CalculateHours(item.Start, item.End);
                    }
                }



            }

            // Second pass mirrors the first at finishTime, so an interval spanning the whole
            // window adds both its early and its late parts, e.g. 7:00–18:00 against 8:00–16:00
            // gives 1 + 2 = 3.
            foreach (var item in workHours)
            {
                if (item.End > finishTime)
                {
                    if (item.Start < finishTime)
                    {
                        d += CalculateHours(finishTime, item.End);

                    }

                    else
                    {
                        d += CalculateHours(item.Start, item.End);
                    }
                }
            }
            return d;


        }
        public static double CalculateOutWork(IEnumerable<tbl_Presences> presences, TimeSpan startTime, TimeSpan finishTime)
        {
            return CalculateOutWork(presences.Select(x => new WorkHour { Start = x.EntranceTime, End = x.ExitTime }), startTime, finishTime);
        }

        public static double CalculateOutWork(IEnumerable<tSubMissions> presences, TimeSpan startTime, TimeSpan finishTime)
        {
            return CalculateOutWork(presences.Select(x => new WorkHour { Start = x.Start, End = x.End }), startTime, finishTime);
        }

        public static double CalculateHours(TimeSpan enter, TimeSpan exit)
        {
            // A negative duration (exit before enter) is clamped to 0. Minutes are rounded to a
            // whole number before dividing by 60, so 80.67 minutes becomes 81, giving 1.35 hours.
            // Math.Round uses round-half-to-even here, so exactly 30 seconds rounds to 0 minutes.
            var s = exit - enter;

            var ss = (Math.Round(Math.Max(s.TotalMinutes, 0)) / 60);
            return ss;
        }

        public static int CalcComeLatePenalty(double coef, double overTimeWage)
        {

            // Rounds the product up to a whole unit, e.g. a coefficient of 3.15 and a wage of 100
            // give 315.
            return (int)Math.Ceiling((coef * overTimeWage));

        }


        /// <summary>
        /// The multiplier rises by 0.05 in steps across two-hour bands, and each boundary is
        /// exclusive: 4 hours gives 4 × 1.05 = 4.2, while 4.5 gives 4.95. Hours of 2 or less,
        /// including negatives, come back unchanged.
        /// </summary>
        public static double CalcComeLatePenaltyCoef(double hours)
        {
            if (hours > 10)
            {
                return hours * 1.25;
            }
            else if (hours > 8)
            {
                return hours * 1.2;
            }
            else if (hours > 6)
            {
                return hours * 1.15;
            }
            else if (hours > 4)
            {
                return hours * 1.1;
            }

            else if (hours > 2)
            {
                return hours * 1.05;
            }

            return hours;
        }

    }
}
