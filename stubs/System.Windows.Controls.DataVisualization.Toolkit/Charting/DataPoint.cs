// Stand-in for the WPF Toolkit charting: DataPoint, written from the project's callers; the dot a
// series draws for one item, with the item's value, formatted, as its tooltip.
using System.Globalization;
using System.Windows.Media;
using System.Windows.Shapes;

namespace System.Windows.Controls.DataVisualization.Charting
{
    /// <summary>
    /// A round dot, 8 pixels unless its style gives another Width and Height, filled with its
    /// Background. Its tooltip is its dependent value formatted with DependentValueStringFormat
    /// (a composite format such as "{0:# ###} GBP"), or the plain value when none is given.
    /// </summary>
    public class DataPoint : Control
    {
        public static readonly DependencyProperty DependentValueStringFormatProperty = DependencyProperty.Register(
            "DependentValueStringFormat", typeof(string), typeof(DataPoint),
            new FrameworkPropertyMetadata(null, (d, e) => ((DataPoint)d).UpdateToolTip()));

        internal static readonly DependencyProperty DependentValueProperty = DependencyProperty.Register(
            nameof(DependentValue), typeof(object), typeof(DataPoint),
            new FrameworkPropertyMetadata(null, (d, e) => ((DataPoint)d).UpdateToolTip()));

        internal static readonly DependencyProperty IndependentValueProperty = DependencyProperty.Register(
            nameof(IndependentValue), typeof(object), typeof(DataPoint));

        private static readonly ControlTemplate PointTemplate = CreateTemplate();

        static DataPoint()
        {
            WidthProperty.OverrideMetadata(typeof(DataPoint), new FrameworkPropertyMetadata(8.0));
            HeightProperty.OverrideMetadata(typeof(DataPoint), new FrameworkPropertyMetadata(8.0));
            BackgroundProperty.OverrideMetadata(typeof(DataPoint), new FrameworkPropertyMetadata(Brushes.SteelBlue));
        }

        public DataPoint()
        {
            Template = PointTemplate;
        }

        internal object DependentValue
        {
            get { return GetValue(DependentValueProperty); }
        }

        internal object IndependentValue
        {
            get { return GetValue(IndependentValueProperty); }
        }

        private void UpdateToolTip()
        {
            var format = (string)GetValue(DependentValueStringFormatProperty);
            var value = DependentValue;
            ToolTip = string.IsNullOrEmpty(format)
                ? Convert.ToString(value, CultureInfo.CurrentCulture)
                : string.Format(CultureInfo.CurrentCulture, format, value);
        }

        private static ControlTemplate CreateTemplate()
        {
            var dot = new FrameworkElementFactory(typeof(Ellipse));
            dot.SetValue(Shape.FillProperty, new TemplateBindingExtension(BackgroundProperty));
            return new ControlTemplate(typeof(DataPoint)) { VisualTree = dot };
        }
    }
}
