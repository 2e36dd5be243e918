// Stand-in for Telerik UI for WPF, written from the project's callers: RadGridView, the grid the
// project's views place; all of its work is in GridViewDataControl.
using Telerik.Windows.Controls.GridView;

namespace Telerik.Windows.Controls
{
    public class RadGridView : GridViewDataControl
    {
    }
}
