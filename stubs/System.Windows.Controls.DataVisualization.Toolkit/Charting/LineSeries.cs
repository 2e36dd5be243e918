// Stand-in for the WPF Toolkit charting: LineSeries, written from the project's callers; a series
// that draws nothing.
namespace System.Windows.Controls.DataVisualization.Charting
{
    public class LineSeries : DataPointSeries
    {
    }
}
