/*
 * Shows information messages with a single OK button, read right to left and right-aligned.
 */
using System.Windows;

namespace Salary.Classes
{
    /// <summary>
    /// A right-to-left message box over the window that holds Parent.
    /// </summary>
    public static class Alert
    {
        public static void Show(string message, string title = "", DependencyObject Parent = null)
        {
            const MessageBoxOptions options = MessageBoxOptions.RtlReading | MessageBoxOptions.RightAlign;
            // Parent itself is the owner when it is a Window; otherwise its holding window is
            // used. With no Parent, or no window found, the box has no owner.
            var window = Parent == null ? null : Parent as Window ?? Window.GetWindow(Parent);
            if (window != null)
                MessageBox.Show(window, message, title, MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.OK, options);
            else
                MessageBox.Show(message, title, MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.OK, options);
        }
    }
}
