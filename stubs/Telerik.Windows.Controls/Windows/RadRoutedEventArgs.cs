// Stand-in for Telerik UI for WPF (Telerik.Windows), written from the project's callers: the
// argument type of RadMaskedNumericInput.ValueChanged.
using System.Windows;

namespace Telerik.Windows
{
    public class RadRoutedEventArgs : RoutedEventArgs
    {
        internal RadRoutedEventArgs(object source)
            : base(null, source)
        {
        }
    }
}
