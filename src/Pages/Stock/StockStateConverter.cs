/*
 * One-way converter that turns a 1-based stock state number into its Persian label, and null into
 * empty text.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Salary.Pages.Stock
{
    public class StockStateConverter : IValueConverter
    {
        public object Convert(
            object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return string.Empty;
            }

            // Index is value - 1, so 1 gives the first label and 6 the last; other values throw
            // IndexOutOfRangeException. The order matches the brushes in StockColorConverter.
            return (new[]
            {
                "ناموجود", "کمتر از کف انبار", "نزدیک کف انبار", "موجود در انبار", "نزدیک سقف انبار", "بیش از سقف انبار",
            })[(int) value - 1];
        }

        public object ConvertBack(
            object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
