// Stand-in for DevExpress WPF: Ribbon, written from the project's callers; the code names it only
// in a using alias and uses none of its members, so it is an empty control.
using System.Windows.Controls;

namespace DevExpress.Xpf.Ribbon
{
    public class Ribbon : Control
    {
    }
}
