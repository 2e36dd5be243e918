using Salary.Classes;
using Salary.Models;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Salary.Controls
{
    /// <summary>
    /// One person's month as a table: a row per day of the Persian month with the day, its shift,
    /// the entries of that day with their work type, and the hours they cover; Fridays and
    /// holidays are shaded and have no shift. The last row totals the hours.
    /// </summary>
    public class AttendanceTable : UserControl
    {
        static readonly string[] Headers = { "تاریخ", "روز", "شیفت", "ورود و خروج", "ساعت" };

        readonly Grid grid = new Grid();

        public AttendanceTable()
        {
            Content = grid;
        }

        /// <summary>
        /// Lays the table out again for the given month; presences of other days are not shown.
        /// Thursday uses the shift's weekend times.
        /// </summary>
        public void Update(List<tbl_Presences> presences, List<tbl_Holidays> holidays, tbl_WorkShift workShift, int year, int month)
        {
            grid.Children.Clear();
            grid.RowDefinitions.Clear();
            grid.ColumnDefinitions.Clear();
            foreach (var header in Headers)
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            AddRow(Headers, true, null);

            var days = DatabaseOperator.GetStartEndDate(year, month, out DateTime startDate, out _);
            var dayNames = new CultureInfo("fa-IR").DateTimeFormat;
            double total = 0;
            for (int i = 0; i < days; i++)
            {
                var date = startDate.AddDays(i);
                var isHoliday = date.DayOfWeek == DayOfWeek.Friday || holidays.Any(x => x.Date.Date == date);
                var entries = presences.Where(x => x.Date.Date == date).OrderBy(x => x.EntranceTime).ToList();
                var hours = entries.Sum(x => SalaryCalculator.CalculateHours(x.EntranceTime, x.ExitTime));
                total += hours;

                var shift = string.Empty;
                if (!isHoliday && workShift != null)
                    shift = date.DayOfWeek == DayOfWeek.Thursday
                        ? Span(workShift.EntranceTimeWeekend, workShift.ExitTimeWeekend)
                        : Span(workShift.EntranceTime, workShift.ExitTime);

                AddRow(new[]
                {
                    DatabaseOperator.Date2Persian(date),
                    dayNames.GetDayName(date.DayOfWeek),
                    shift,
                    string.Join("   ", entries.Select(x => $"{Span(x.EntranceTime, x.ExitTime)} {x.tbl_WorkTypes?.Description}")),
                    hours.ToString("0.##")
                }, false, isHoliday ? Brushes.MistyRose : null);
            }
            AddRow(new[] { "جمع", "", "", "", total.ToString("0.##") }, true, null);
        }

        static string Span(TimeSpan start, TimeSpan end) => $"{start:hh\\:mm} - {end:hh\\:mm}";

        void AddRow(string[] cells, bool bold, Brush background)
        {
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            for (int column = 0; column < cells.Length; column++)
            {
                var cell = new Border
                {
                    BorderBrush = Brushes.Gray,
                    BorderThickness = new Thickness(0.5),
                    Background = background,
                    Padding = new Thickness(6, 2, 6, 2),
                    Child = new TextBlock { Text = cells[column], FontWeight = bold ? FontWeights.Bold : FontWeights.Normal }
                };
                Grid.SetRow(cell, grid.RowDefinitions.Count - 1);
                Grid.SetColumn(cell, column);
                grid.Children.Add(cell);
            }
        }
    }
}
