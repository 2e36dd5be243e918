// Stand-in for DevExpress WPF: ItemClickEventArgs, written from the project's callers; the
// arguments of BarButtonItem.ItemClick, which the code never reads.
using System.Windows;

namespace DevExpress.Xpf.Bars
{
    public class ItemClickEventArgs : RoutedEventArgs
    {
    }
}
