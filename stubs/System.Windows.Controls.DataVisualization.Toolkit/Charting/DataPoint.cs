// Stand-in for the WPF Toolkit charting: DataPoint, written from the project's callers; the point
// a series would draw for one item, with the format of its value.
namespace System.Windows.Controls.DataVisualization.Charting
{
    public class DataPoint : Control
    {
        public static readonly DependencyProperty DependentValueStringFormatProperty = DependencyProperty.Register(
            "DependentValueStringFormat", typeof(string), typeof(DataPoint));
    }
}
