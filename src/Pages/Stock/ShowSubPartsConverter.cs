/*
 * One-way converter that turns a bound count into a bool, true only above zero, so 3 gives true,
 * while 0 and null give false.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Salary.Pages.Stock
{
    public class ShowSubPartsConverter : IValueConverter
    {
        public object Convert(
            object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return false;
            }

            // The value must be a boxed int; any other type throws InvalidCastException.
            return ((int) value) > 0;
        }

        public object ConvertBack(
            object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
