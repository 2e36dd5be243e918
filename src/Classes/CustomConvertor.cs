/*
 * Two display converters map bound data to brushes: one picks between two fixed colours by whether
 * a collection is empty, the other indexes a five-entry colour table by a 1-based priority id.
 * Neither supports converting back and both return null from ConvertBack.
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
    public class HasItemColorConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value is read through dynamic, so any object with a Count member works; a null
            // value or one without Count throws at run time.
            if (((dynamic)value).Count == 0)
                return new SolidColorBrush(Color.FromArgb(255, 255, 144, 146));
            return new SolidColorBrush(Color.FromArgb(255, 118, 255, 155));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
    public class ConfidentialLettersColorConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            int priority_ID = (int)value;
            // The brush table is rebuilt on every call.
            var colors = new SolidColorBrush[]
            {
                new SolidColorBrush(Color.FromArgb(255, 255, 255, 255)),
                new SolidColorBrush(Color.FromArgb(255, 225, 200, 0)),
                new SolidColorBrush(Color.FromArgb(255, 255, 139, 15)),
                new SolidColorBrush(Color.FromArgb(255, 177, 42, 181)),
                new SolidColorBrush(Color.FromArgb(255, 255, 49, 49)),
            };
            // The id is 1-based: 1 picks the first brush and 5 the last, while values outside 1 to
            // 5 throw IndexOutOfRangeException.
            return colors[priority_ID - 1];
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
