// Stand-in for DevExpress WPF: ThemedWindow, written from the project's callers; the code uses
// only Window members, so it is a plain WPF Window.
using System.Windows;

namespace DevExpress.Xpf.Core
{
    public class ThemedWindow : Window
    {
    }
}
