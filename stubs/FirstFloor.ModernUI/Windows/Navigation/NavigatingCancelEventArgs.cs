// Stand-in for FirstFloor ModernUI: NavigatingCancelEventArgs, written from the project's callers;
// event data for a navigation that is about to happen and can be cancelled.
using System.ComponentModel;

namespace FirstFloor.ModernUI.Windows.Navigation
{
    /// <summary>
    /// Setting Cancel to true keeps the current page.
    /// </summary>
    public class NavigatingCancelEventArgs : CancelEventArgs
    {
    }
}
