// Stand-in for FirstFloor ModernUI: FragmentNavigationEventArgs, written from the project's
// callers; event data for a navigation inside a page (the project reads nothing from it).
using System;

namespace FirstFloor.ModernUI.Windows.Navigation
{
    public class FragmentNavigationEventArgs : EventArgs
    {
    }
}
