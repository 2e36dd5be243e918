// Stand-in for the WPF Toolkit (System.Windows.Controls.Data.Input): Label, written from the
// project's callers; WPF's own Label under this assembly's name, so that XAML reaching it through
// "clr-namespace:System.Windows.Controls;assembly=System.Windows.Controls.Data.Input" finds it.
extern alias wpf;

namespace System.Windows.Controls
{
    /// <summary>
    /// Shows its Content like WPF's Label, which it derives from (it keeps WPF's Label look).
    /// </summary>
    public class Label : wpf::System.Windows.Controls.Label
    {
    }
}
