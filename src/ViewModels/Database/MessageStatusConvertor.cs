/*
 * Turns a MessageStatus into its localized display text for one-way bindings.
 */
using PropertyChanged;
using System;
using System.Globalization;
using System.Windows.Data;

namespace Salary.ViewModels.Database
{
    public class MessageStatusConvertor : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value must be a MessageStatus, or this cast throws.
            var status = (MessageStatus)value;
            switch (status)
            {
                // InList shares the unknown-status text with the default branch, so queued and
                // unrecognized values read the same.
                case MessageStatus.InList:
                    return Properties.Resources.Message_Unknown;
                case MessageStatus.Faild:
                    return Properties.Resources.Message_Faild;
                case MessageStatus.InProgress:
                    return Properties.Resources.Message_Progress;
                case MessageStatus.Success:
                    return Properties.Resources.Message_Success;
                default:
                    return Properties.Resources.Message_Unknown;
            }
        }

        /// <summary>
        /// Conversion runs one way only: text from the view is not turned back into a status.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
