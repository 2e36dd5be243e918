// Stand-in for FirstFloor ModernUI: ModernWindow, written from the project's callers; a plain WPF
// Window (the project's windows put their content directly in it and use only Window members).
using System.Windows;

namespace FirstFloor.ModernUI.Windows.Controls
{
    public class ModernWindow : Window
    {
    }
}
