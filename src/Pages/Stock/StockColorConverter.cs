/*
 * One-way converter that maps a 1-based stock state number to a brush, and null to white.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace Salary.Pages.Stock
{
    public class StockColorConverter : IValueConverter
    {
        public object Convert(
            object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return Brushes.White;
            }

            // Index is value - 1, so 1 gives DarkRed, 3 Yellow and 6 Purple; values outside 1 to 6
            // throw IndexOutOfRangeException. The order matches the labels in StockStateConverter.
            return (new Brush[]
            {
                Brushes.DarkRed, Brushes.Red, Brushes.Yellow, Brushes.Green, Brushes.Blue, Brushes.Purple,
            })[(int) value - 1];
        }

        public object ConvertBack(
            object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
