using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace Salary.Classes
{
    /// <summary>
    /// Joins the items of a list into one text, one item a line, as the pasted serial list of
    /// AddMultipleComponents reads them. A null list gives an empty text.
    /// </summary>
    public class ListJoinConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return string.Empty;
            }
            return string.Join(Environment.NewLine, ((IEnumerable)value).Cast<object>());
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
