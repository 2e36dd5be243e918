// Stand-in for the WPF Toolkit charting: Legend, written from the project's callers; the
// HeaderedItemsControl a chart places beside its plot (Chart.LegendStyle is its Style).
namespace System.Windows.Controls.DataVisualization
{
    /// <summary>
    /// The stand-in chart puts an empty legend beside the plot: its series have no titles to list.
    /// </summary>
    public class Legend : HeaderedItemsControl
    {
    }
}
