using System;
using System.Collections;
using System.Globalization;
using System.Windows.Data;

namespace Salary.ValueConverters
{
    /// <summary>
    /// Row number of a grid row: values are the row's item, then the grid's items (a third value,
    /// such as their count, only makes the binding update). Gives null when the item is not among
    /// them.
    /// </summary>
    public class RowNumberConvertor : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values == null || values.Length < 2 || !(values[1] is IList items))
                return null;
            var index = items.IndexOf(values[0]);
            return index < 0 ? (object)null : index + 1;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
