// Stand-in for DevExpress WPF: BarCheckItem, written from the project's callers; the code only
// holds one in a property, so it is an item with no behaviour of its own.
using System.Windows;

namespace DevExpress.Xpf.Bars
{
    public class BarCheckItem : FrameworkContentElement
    {
    }
}
