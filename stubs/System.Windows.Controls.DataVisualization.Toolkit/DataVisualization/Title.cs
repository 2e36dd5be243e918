// Stand-in for the WPF Toolkit charting: Title, written from the project's callers; the
// ContentControl that shows a chart's title (Chart.TitleStyle is its Style).
namespace System.Windows.Controls.DataVisualization
{
    public class Title : ContentControl
    {
    }
}
