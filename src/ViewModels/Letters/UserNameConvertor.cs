/*
 * Converts a bound integer user id into that user's full name, using Find on the shared user
 * context. Find returns an already tracked entity without running a query.
 */
using System;
using System.Globalization;
using System.Net.Http.Headers;
using System.Windows.Data;
using Salary.Classes;

namespace Salary.ViewModels.Letters
{
    public class UserNameConvertor:IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return null;
            // The value must be a boxed int; any other type throws an InvalidCastException.
            int id = (int)value;
            return Salary.Classes.User.UserDatabase.Users.Find(id).FullName;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Returns null, so the conversion only works one way.
            return null;
        }
    }
}
