/*
 * One-way converter that shows any bound value as text passed through
 * Sepidar.ReplacePersianCharacters, and shows null as an empty string; ConvertBack returns null,
 * so edits do not flow back.
 */
using Salary.Classes.Database;
using System;
using System.Globalization;
using System.Windows.Data;

namespace Salary.Pages.Stock
{
    public class PersianTextConvertor : IValueConverter
    {
        public object Convert(
            object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return string.Empty;
            }

            return Sepidar.ReplacePersianCharacters(value.ToString());
        }

        public object ConvertBack(
            object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
