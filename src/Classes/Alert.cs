using System.Windows;
using System.Windows.Controls;

namespace Salary.Classes
{
    /// <summary>
    /// A right-to-left message box over the owner's window.
    /// </summary>
    public static class Alert
    {
        public static void Show(string message, string title = "", ContentControl owner = null)
        {
            const MessageBoxOptions options = MessageBoxOptions.RtlReading | MessageBoxOptions.RightAlign;
            var window = owner == null ? null : owner as Window ?? Window.GetWindow(owner);
            if (window != null)
                MessageBox.Show(window, message, title, MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.OK, options);
            else
                MessageBox.Show(message, title, MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.OK, options);
        }
    }
}
