// Stand-in for the WPF Toolkit charting: LineSeries, written from the project's callers; draws its
// items as dots joined by a line, with the independent values written under the dots.
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Media;
using System.Windows.Shapes;

namespace System.Windows.Controls.DataVisualization.Charting
{
    /// <summary>
    /// The items are spread evenly from left to right in their order; each dot's height is its
    /// dependent value between the lowest and the highest value of the series. Items whose
    /// dependent value is not a number are left out. There are no axes.
    /// </summary>
    public class LineSeries : DataPointSeries
    {
        private const string PlotName = "Plot";
        private const double PlotMargin = 10;
        private const double LabelHeight = 20;

        private static readonly ControlTemplate SeriesTemplate = CreateTemplate();

        private Canvas plot;

        public LineSeries()
        {
            Template = SeriesTemplate;
            SizeChanged += (sender, e) => Refresh();
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            plot = GetTemplateChild(PlotName) as Canvas;
            Refresh();
        }

        internal override void Refresh()
        {
            if (plot == null)
            {
                return;
            }

            plot.Children.Clear();
            var points = CreateDataPoints();
            var values = new List<double>();
            double min = double.MaxValue;
            double max = double.MinValue;
            foreach (var point in points)
            {
                double value = ToDouble(point.DependentValue);
                values.Add(value);
                if (!double.IsNaN(value))
                {
                    min = Math.Min(min, value);
                    max = Math.Max(max, value);
                }
            }

            if (min > max)
            {
                return;
            }

            double width = Math.Max(0, ActualWidth - 2 * PlotMargin);
            double height = Math.Max(0, ActualHeight - 2 * PlotMargin - LabelHeight);
            var line = new Polyline { Stroke = Brushes.SteelBlue, StrokeThickness = 2 };
            plot.Children.Add(line);
            for (int i = 0; i < points.Count; i++)
            {
                if (double.IsNaN(values[i]))
                {
                    continue;
                }

                double x = PlotMargin + (points.Count == 1 ? width / 2 : i * width / (points.Count - 1));
                double y = PlotMargin + (max == min ? height / 2 : (max - values[i]) / (max - min) * height);
                line.Points.Add(new Point(x, y));

                var point = points[i];
                Canvas.SetLeft(point, x - point.Width / 2);
                Canvas.SetTop(point, y - point.Height / 2);
                plot.Children.Add(point);

                var label = new TextBlock
                {
                    Text = Convert.ToString(point.IndependentValue, CultureInfo.CurrentCulture)
                };
                label.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                Canvas.SetLeft(label, x - label.DesiredSize.Width / 2);
                Canvas.SetTop(label, PlotMargin + height + LabelHeight / 2);
                plot.Children.Add(label);
            }
        }

        private static double ToDouble(object value)
        {
            try
            {
                return value is IConvertible number
                    ? Convert.ToDouble(number, CultureInfo.CurrentCulture)
                    : double.NaN;
            }
            catch (FormatException)
            {
                return double.NaN;
            }
            catch (InvalidCastException)
            {
                return double.NaN;
            }
        }

        private static ControlTemplate CreateTemplate()
        {
            var canvas = new FrameworkElementFactory(typeof(Canvas), PlotName);
            canvas.SetValue(UIElement.ClipToBoundsProperty, true);
            return new ControlTemplate(typeof(LineSeries)) { VisualTree = canvas };
        }
    }
}
