// Stand-in for FirstFloor ModernUI: NavigationEventArgs, written from the project's callers;
// event data for a finished navigation (the project reads nothing from it).
using System;

namespace FirstFloor.ModernUI.Windows.Navigation
{
    public class NavigationEventArgs : EventArgs
    {
    }
}
