using System;
using System.Globalization;

namespace Salary.Classes
{
    /// <summary>
    /// Date helpers of the VAT lists: the report ranges of the Persian (solar) year and the
    /// equality their date pickers use.
    /// </summary>
    public static class DateOperator
    {
        /// <summary>
        /// True when both dates fall on the same second; parts of a second (the ticks a picker or
        /// DateTime.Now carries) do not count, while a change of time of day, such as widening a
        /// range to 00:00:00 or 23:59:59, does.
        /// </summary>
        public static bool IsEqual(DateTime first, DateTime second)
        {
            return first.Year == second.Year && first.Month == second.Month && first.Day == second.Day &&
                   first.Hour == second.Hour && first.Minute == second.Minute && first.Second == second.Second;
        }

        /// <summary>
        /// The range of a quarter or of the whole current Persian year: from 00:00:00 of its first
        /// day to 23:59:59 of its last day. The quarters are three months each (Farvardin-Khordad,
        /// Tir-Shahrivar, Mehr-Azar, Dey-Esfand); LastQuarterOfLastYear is Dey-Esfand of the year
        /// before. Esfand's length (29 or 30 days) comes from the calendar.
        /// </summary>
        public static (DateTime, DateTime) GetDate(SelectDates selectDate)
        {
            var pc = new PersianCalendar();
            var year = pc.GetYear(DateTime.Now);
            int firstMonth, noMonths = 3;
            switch (selectDate)
            {
                case SelectDates.FirstQuarter:
                    firstMonth = 1;
                    break;
                case SelectDates.SecondQuarter:
                    firstMonth = 4;
                    break;
                case SelectDates.ThirdQuarter:
                    firstMonth = 7;
                    break;
                case SelectDates.ForthQuarter:
                    firstMonth = 10;
                    break;
                case SelectDates.FullYear:
                    firstMonth = 1;
                    noMonths = 12;
                    break;
                case SelectDates.LastQuarterOfLastYear:
                    year--;
                    firstMonth = 10;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(selectDate));
            }
            DatabaseOperator.GetStartEndDate(year, firstMonth, out var fromDate, out _);
            DatabaseOperator.GetStartEndDate(year, firstMonth + noMonths - 1, out _, out var toDate);
            return (fromDate, toDate);
        }
    }
}
