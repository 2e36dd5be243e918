using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Salary.Converters
{
    /// <summary>
    /// A number shown with Persian digits; null shows as an empty string.
    /// </summary>
    public class IntToStringPersian : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return string.Empty;
            return Classes.DatabaseOperator.ConvertNumbersToPersian(value.ToString());
        }

        /// <summary>
        /// One-way only: nothing is written back to the source.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }

    /// <summary>
    /// true shows the element and false (or null) collapses it; IsReverse swaps the two.
    /// </summary>
    public class BooleanToVisibility : IValueConverter
    {
        public bool IsReverse { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool visible = value is bool b && b;
            return visible != IsReverse ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (value is Visibility v && v == Visibility.Visible) != IsReverse;
        }
    }
}
