/*
 * Turns a bound number into true when it is non-null and not zero, reading strings with the
 * binding culture; converting back returns null.
 */
using System;
using System.Windows.Controls;
using System.Windows.Data;
using System.Globalization;

using System.Windows.Media;
using ImageFormat = System.Drawing.Imaging.ImageFormat;
using PixelFormat = System.Drawing.Imaging.PixelFormat;
using OMEGA.HTML;
using Salary.Models;
using System.Data.Entity.Validation;

namespace Salary.Classes
{
    public partial class IsNonZeroConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The null check comes first so null never reaches ToDecimal; a non-numeric string
            // throws FormatException.
            return value != null && System.Convert.ToDecimal(value, culture) != 0;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
