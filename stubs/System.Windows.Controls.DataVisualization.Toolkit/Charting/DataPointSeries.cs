// Stand-in for the WPF Toolkit charting: DataPointSeries, written from the project's callers; the
// base of series that make one DataPoint for each item of their ItemsSource.
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows.Data;

namespace System.Windows.Controls.DataVisualization.Charting
{
    /// <summary>
    /// Each item of ItemsSource becomes a DataPoint whose DataContext is the item, whose dependent
    /// (Y) and independent (X) values come from DependentValueBinding and
    /// IndependentValueBinding, and whose Style is DataPointStyle. The series is redrawn when
    /// ItemsSource, one of these, or (for a collection that reports changes) its items change.
    /// </summary>
    public abstract class DataPointSeries : Control
    {
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(
            "ItemsSource", typeof(IEnumerable), typeof(DataPointSeries),
            new FrameworkPropertyMetadata(null, OnItemsSourceChanged));

        private Binding dependentValueBinding;
        private Binding independentValueBinding;
        private Style dataPointStyle;

        internal DataPointSeries()
        {
        }

        public Binding DependentValueBinding
        {
            get { return dependentValueBinding; }
            set
            {
                dependentValueBinding = value;
                Refresh();
            }
        }

        public Binding IndependentValueBinding
        {
            get { return independentValueBinding; }
            set
            {
                independentValueBinding = value;
                Refresh();
            }
        }

        public Style DataPointStyle
        {
            get { return dataPointStyle; }
            set
            {
                dataPointStyle = value;
                Refresh();
            }
        }

        /// <summary>
        /// Draws the series again from the current items.
        /// </summary>
        internal abstract void Refresh();

        /// <summary>
        /// One DataPoint for each item, in the items' order, with its values already read.
        /// </summary>
        internal List<DataPoint> CreateDataPoints()
        {
            var points = new List<DataPoint>();
            if (!(GetValue(ItemsSourceProperty) is IEnumerable items))
            {
                return points;
            }

            foreach (var item in items)
            {
                // The DataContext is set first, so the bindings below read the item at once.
                var point = new DataPoint { DataContext = item };
                if (dataPointStyle != null)
                {
                    point.Style = dataPointStyle;
                }

                if (dependentValueBinding != null)
                {
                    point.SetBinding(DataPoint.DependentValueProperty, dependentValueBinding);
                }

                if (independentValueBinding != null)
                {
                    point.SetBinding(DataPoint.IndependentValueProperty, independentValueBinding);
                }

                points.Add(point);
            }

            return points;
        }

        private static void OnItemsSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var series = (DataPointSeries)d;
            if (e.OldValue is INotifyCollectionChanged oldItems)
            {
                oldItems.CollectionChanged -= series.OnItemsChanged;
            }

            if (e.NewValue is INotifyCollectionChanged newItems)
            {
                newItems.CollectionChanged += series.OnItemsChanged;
            }

            series.Refresh();
        }

        private void OnItemsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            Refresh();
        }
    }
}
