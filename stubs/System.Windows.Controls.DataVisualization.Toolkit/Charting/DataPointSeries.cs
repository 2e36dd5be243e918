// Stand-in for the WPF Toolkit charting: DataPointSeries, written from the project's callers; the
// base of series, holding their items and bindings; it draws nothing.
using System.Collections;
using System.Windows.Data;

namespace System.Windows.Controls.DataVisualization.Charting
{
    public abstract class DataPointSeries : Control
    {
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(
            "ItemsSource", typeof(IEnumerable), typeof(DataPointSeries));

        public Binding DependentValueBinding { get; set; }

        public Binding IndependentValueBinding { get; set; }

        public Style DataPointStyle { get; set; }
    }
}
