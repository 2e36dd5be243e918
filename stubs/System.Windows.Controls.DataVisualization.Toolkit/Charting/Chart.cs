// Stand-in for the WPF Toolkit charting: Chart, written from the project's callers; a plain control
// that holds its title, styles and series and draws nothing.
using System.Collections.ObjectModel;

namespace System.Windows.Controls.DataVisualization.Charting
{
    public class Chart : Control
    {
        public Collection<DataPointSeries> Series { get; } = new Collection<DataPointSeries>();

        public object Title { get; set; }

        public Style TitleStyle { get; set; }

        public Style LegendStyle { get; set; }
    }
}
