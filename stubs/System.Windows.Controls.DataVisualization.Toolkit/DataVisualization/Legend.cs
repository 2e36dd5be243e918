// Stand-in for the WPF Toolkit charting: Legend, written from the project's callers; the type that
// Chart.LegendStyle targets.
namespace System.Windows.Controls.DataVisualization
{
    public class Legend : HeaderedItemsControl
    {
    }
}
