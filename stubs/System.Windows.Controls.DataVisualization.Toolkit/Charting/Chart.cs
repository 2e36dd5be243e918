// Stand-in for the WPF Toolkit charting: Chart, written from the project's callers; a control
// that shows its Title above its Series, drawn one over another in the same area.
using System.Collections.ObjectModel;
using System.Windows.Data;

namespace System.Windows.Controls.DataVisualization.Charting
{
    /// <summary>
    /// Title on top (a Title element styled by TitleStyle), a Legend on the right (styled by
    /// LegendStyle; it stays empty), and the series filling the rest. Series inherit the chart's
    /// DataContext. This stand-in draws no axes or grid lines.
    /// </summary>
    public class Chart : Control
    {
        private static readonly DependencyProperty TitleProperty = DependencyProperty.Register(
            nameof(Title), typeof(object), typeof(Chart));

        private static readonly DependencyProperty TitleStyleProperty = DependencyProperty.Register(
            nameof(TitleStyle), typeof(Style), typeof(Chart));

        private static readonly DependencyProperty LegendStyleProperty = DependencyProperty.Register(
            nameof(LegendStyle), typeof(Style), typeof(Chart));

        private static readonly ControlTemplate ChartTemplate = CreateTemplate();

        public Chart()
        {
            Template = ChartTemplate;
        }

        public ObservableCollection<DataPointSeries> Series { get; } = new ObservableCollection<DataPointSeries>();

        public object Title
        {
            get { return GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        public Style TitleStyle
        {
            get { return (Style)GetValue(TitleStyleProperty); }
            set { SetValue(TitleStyleProperty, value); }
        }

        public Style LegendStyle
        {
            get { return (Style)GetValue(LegendStyleProperty); }
            set { SetValue(LegendStyleProperty, value); }
        }

        private static ControlTemplate CreateTemplate()
        {
            var title = new FrameworkElementFactory(typeof(DataVisualization.Title));
            title.SetValue(DockPanel.DockProperty, Dock.Top);
            title.SetValue(ContentControl.ContentProperty, new TemplateBindingExtension(TitleProperty));
            title.SetValue(StyleProperty, new TemplateBindingExtension(TitleStyleProperty));

            var legend = new FrameworkElementFactory(typeof(Legend));
            legend.SetValue(DockPanel.DockProperty, Dock.Right);
            legend.SetValue(StyleProperty, new TemplateBindingExtension(LegendStyleProperty));

            // The series are UI elements, so the ItemsControl shows each one as it is; a Grid lays
            // them over one another.
            var seriesPanel = new FrameworkElementFactory(typeof(Grid));
            var series = new FrameworkElementFactory(typeof(ItemsControl));
            series.SetValue(ItemsControl.ItemsPanelProperty, new ItemsPanelTemplate(seriesPanel));
            series.SetBinding(ItemsControl.ItemsSourceProperty,
                new Binding(nameof(Series)) { RelativeSource = RelativeSource.TemplatedParent });

            var dock = new FrameworkElementFactory(typeof(DockPanel));
            dock.SetValue(DockPanel.LastChildFillProperty, true);
            dock.AppendChild(title);
            dock.AppendChild(legend);
            dock.AppendChild(series);

            var border = new FrameworkElementFactory(typeof(Border));
            border.SetValue(Border.BackgroundProperty, new TemplateBindingExtension(BackgroundProperty));
            border.SetValue(Border.BorderBrushProperty, new TemplateBindingExtension(BorderBrushProperty));
            border.SetValue(Border.BorderThicknessProperty, new TemplateBindingExtension(BorderThicknessProperty));
            border.SetValue(Border.PaddingProperty, new TemplateBindingExtension(PaddingProperty));
            border.AppendChild(dock);

            return new ControlTemplate(typeof(Chart)) { VisualTree = border };
        }
    }
}
