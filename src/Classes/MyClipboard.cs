/*
 * Puts text on the Windows clipboard through WPF's Clipboard.SetDataObject.
 */
using System.Windows;

namespace Salary.Classes
{
    class MyClipboard
    {
        public static void SetText(string text)
        {
            Clipboard.SetDataObject(text);
        }
    }
}
