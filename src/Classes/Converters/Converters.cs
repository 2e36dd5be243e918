using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Salary.Classes.Converters
{
    /// <summary>
    /// Shows the element while the value is not set (false or null), so it is hidden once signed.
    /// </summary>
    public class NotSignToVisiblity : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is bool signed && signed ? Visibility.Collapsed : Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }

    /// <summary>
    /// true for any value, false for null.
    /// </summary>
    public class NullToBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value != null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }

    /// <summary>
    /// Shows the element for a non-empty text and collapses it for null or ""; IsRevese swaps the
    /// two.
    /// </summary>
    public class StringNotNullOrEmptyToVisibility : IValueConverter
    {
        public bool IsRevese { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool visible = !string.IsNullOrEmpty(value as string);
            return visible != IsRevese ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }

    /// <summary>
    /// Shows the element for any value and collapses it for null; IsRevese swaps the two.
    /// </summary>
    public class NullToVisibilityConverter : IValueConverter
    {
        public bool IsRevese { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (value != null) != IsRevese ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }

    /// <summary>
    /// Shows the element for a non-zero number and collapses it for 0 or null; IsReverse swaps
    /// the two.
    /// </summary>
    public class IntToVisibility : IValueConverter
    {
        public bool IsReverse { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool visible = value != null && System.Convert.ToDecimal(value, culture) != 0;
            return visible != IsReverse ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }

    /// <summary>
    /// true for any value and false for null; IsReverse swaps the two.
    /// </summary>
    public class ObjectNullToBool : IValueConverter
    {
        public bool IsReverse { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (value != null) != IsReverse;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}
