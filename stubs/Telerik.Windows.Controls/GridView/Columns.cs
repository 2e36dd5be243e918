// Stand-in for Telerik UI for WPF, written from the project's callers: the grid's columns. A
// column is a FrameworkContentElement in its grid's logical tree, so its own bindings (IsVisible)
// see the grid's DataContext; it fills each of its cells with a display or an edit element.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls
{
    public enum SortingState
    {
        None,
        Ascending,
        Descending
    }

    /// <summary>
    /// A column that shows CellTemplate for each row; base of the other columns.
    /// </summary>
    public class GridViewColumn : FrameworkContentElement
    {
        public static readonly DependencyProperty IsVisibleProperty = DependencyProperty.Register(
            nameof(IsVisible), typeof(bool), typeof(GridViewColumn),
            new PropertyMetadata(true, (d, e) => ((GridViewColumn)d).OnLayoutChanged()));

        private static int serial;
        private object header;
        private GridViewLength width;
        private SortingState sortingState;

        public GridViewColumn()
        {
            SizeGroup = "c" + Interlocked.Increment(ref serial);
            ColumnFilterDescriptor = new ColumnFilterDescriptor(() => Owner?.OnColumnFilterChanged());
            AggregateFunctions = new ObservableCollection<AggregateFunction>();
            AggregateFunctions.CollectionChanged += OnAggregateFunctionsChanged;
        }

        public bool IsVisible
        {
            get { return (bool)GetValue(IsVisibleProperty); }
            set { SetValue(IsVisibleProperty, value); }
        }

        /// <summary>
        /// Header is a plain CLR property in this stub, so it cannot be the target of a binding,
        /// unlike Telerik, where Header is backed by a dependency property.
        /// </summary>
        public object Header
        {
            get
            {
                return header;
            }
            set
            {
                if (!Equals(header, value))
                {
                    header = value;
                    OnLayoutChanged();
                }
            }
        }

        public GridViewLength Width
        {
            get
            {
                return width.WithDisplayValue(ActualWidth);
            }
            set
            {
                // Widths set back and forth between grids must not relayout when unchanged.
                if (!width.IsSameSize(value))
                {
                    width = value;
                    OnLayoutChanged();
                }
            }
        }

        public DataTemplate CellTemplate { get; set; }

        public Style CellStyle { get; set; }

        public string UniqueName { get; set; }

        public bool IsReadOnly { get; set; }

        public string DataFormatString { get; set; }

        public SortingState SortingState
        {
            get
            {
                return sortingState;
            }
            set
            {
                sortingState = value;
                Owner?.OnColumnSortingChanged(this);
            }
        }

        public ColumnFilterDescriptor ColumnFilterDescriptor { get; }

        public ObservableCollection<AggregateFunction> AggregateFunctions { get; }

        internal GridViewDataControl Owner { get; set; }

        /// <summary>
        /// Name of the shared size group that keeps this column's cells one width in every row.
        /// </summary>
        internal string SizeGroup { get; }

        internal double ActualWidth { get; set; }

        /// <summary>
        /// Whether the column has a value per row (exported, sorted, searched).
        /// </summary>
        internal virtual bool HasValue => false;

        internal virtual bool CanEdit => false;

        /// <summary>
        /// Property path of the bound member, if the column is bound to one.
        /// </summary>
        internal virtual string BoundPath => null;

        internal string HeaderText => Header as string ?? (Header as TextBlock)?.Text ?? UniqueName ?? string.Empty;

        public void ClearFilters()
        {
            ColumnFilterDescriptor.Clear();
        }

        /// <summary>
        /// Unsorts the column without telling its grid (the grid is changing the sort itself).
        /// </summary>
        internal void ResetSortingState()
        {
            sortingState = SortingState.None;
        }

        internal virtual object GetCellValue(object item)
        {
            return null;
        }

        /// <summary>
        /// The value as shown: for a combo column the display member of the chosen option.
        /// </summary>
        internal virtual object GetDisplayValue(object item)
        {
            return GetCellValue(item);
        }

        internal virtual string FormatDisplay(object value)
        {
            return Format(value);
        }

        internal virtual void ShowContent(GridViewCell cell, object item)
        {
            cell.ContentTemplate = CellTemplate;
            cell.Content = CellTemplate == null ? null : item;
        }

        internal virtual FrameworkElement CreateEditor(GridViewCell cell, object item)
        {
            return null;
        }

        internal string Format(object value)
        {
            if (value == null)
            {
                return string.Empty;
            }
            string format = DataFormatString;
            if (string.IsNullOrEmpty(format))
            {
                return Convert.ToString(value, CultureInfo.CurrentCulture);
            }
            if (format.Contains("{0"))
            {
                return string.Format(CultureInfo.CurrentCulture, format, value);
            }
            return value is IFormattable formattable
                ? formattable.ToString(format, CultureInfo.CurrentCulture)
                : value.ToString();
        }

        internal string AggregateText(IEnumerable items)
        {
            var results = new List<string>();
            foreach (AggregateFunction function in AggregateFunctions)
            {
                try
                {
                    object result = function.Evaluate(items, BoundPath);
                    if (result != null)
                    {
                        results.Add(Format(result));
                    }
                }
                catch (Exception)
                {
                    // A function that fails on these rows shows nothing.
                }
            }
            return string.Join("  ", results);
        }

        internal static Binding CopyBinding(Binding source, BindingMode mode, UpdateSourceTrigger trigger)
        {
            var copy = new Binding
            {
                Path = source.Path,
                Converter = source.Converter,
                ConverterParameter = source.ConverterParameter,
                ConverterCulture = source.ConverterCulture,
                TargetNullValue = source.TargetNullValue,
                Mode = mode,
                UpdateSourceTrigger = trigger,
                ValidatesOnExceptions = true
            };
            if (source.Source != null)
            {
                copy.Source = source.Source;
            }
            else if (source.RelativeSource != null)
            {
                copy.RelativeSource = source.RelativeSource;
            }
            else if (!string.IsNullOrEmpty(source.ElementName))
            {
                copy.ElementName = source.ElementName;
            }
            return copy;
        }

        private void OnLayoutChanged()
        {
            Owner?.OnColumnsLayoutChanged();
        }

        private void OnAggregateFunctionsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            foreach (AggregateFunction function in e.NewItems?.Cast<AggregateFunction>() ?? Enumerable.Empty<AggregateFunction>())
            {
                function.PropertyChanged += (s, a) => Owner?.RefreshFooter();
            }
            Owner?.RefreshFooter();
        }
    }

    /// <summary>
    /// A column bound to a member of the row through DataMemberBinding; shows it formatted by
    /// DataFormatString and edits it in a text box (or CellEditTemplate).
    /// </summary>
    public class GridViewDataColumn : GridViewColumn
    {
        private BindingEvaluator evaluator;

        public BindingBase DataMemberBinding { get; set; }

        public DataTemplate CellEditTemplate { get; set; }

        public bool IsFilterable { get; set; } = true;

        public bool IsGroupable { get; set; } = true;

        internal override bool HasValue => DataMemberBinding != null;

        internal override bool CanEdit => CellEditTemplate != null || DataMemberBinding is Binding;

        internal override string BoundPath => (DataMemberBinding as Binding)?.Path?.Path;

        internal override object GetCellValue(object item)
        {
            if (DataMemberBinding == null || item == null)
            {
                return null;
            }
            if (DataMemberBinding is Binding binding && binding.Converter == null && binding.Source == null
                && binding.RelativeSource == null && string.IsNullOrEmpty(binding.ElementName)
                && (binding.Path == null || (binding.Path.PathParameters.Count == 0 && binding.Path.Path.IndexOfAny(new[] { '[', '(' }) < 0)))
            {
                return MemberPath.GetValue(item, binding.Path?.Path);
            }
            evaluator = evaluator ?? new BindingEvaluator(DataMemberBinding);
            return evaluator.Evaluate(item);
        }

        internal override void ShowContent(GridViewCell cell, object item)
        {
            if (CellTemplate != null || DataMemberBinding == null)
            {
                base.ShowContent(cell, item);
                return;
            }
            var text = new CellText(this);
            text.SetBinding(CellText.ValueProperty, DataMemberBinding);
            cell.ContentTemplate = null;
            cell.Content = text;
        }

        internal override FrameworkElement CreateEditor(GridViewCell cell, object item)
        {
            if (CellEditTemplate != null)
            {
                return new ContentPresenter { Content = item, ContentTemplate = CellEditTemplate };
            }
            if (DataMemberBinding is Binding binding)
            {
                var box = new TextBox { BorderThickness = new Thickness(0), Padding = new Thickness(0) };
                box.SetBinding(TextBox.TextProperty, CopyBinding(binding, BindingMode.TwoWay, UpdateSourceTrigger.Explicit));
                return box;
            }
            return null;
        }
    }

    /// <summary>
    /// A bound column showing a check box.
    /// </summary>
    public class GridViewCheckBoxColumn : GridViewDataColumn
    {
        internal override bool CanEdit => DataMemberBinding is Binding;

        internal override void ShowContent(GridViewCell cell, object item)
        {
            if (!(DataMemberBinding is Binding binding))
            {
                base.ShowContent(cell, item);
                return;
            }
            var box = new CheckBox { IsHitTestVisible = false, Focusable = false, HorizontalAlignment = HorizontalAlignment.Center };
            box.SetBinding(ToggleButton.IsCheckedProperty, CopyBinding(binding, BindingMode.OneWay, UpdateSourceTrigger.Default));
            cell.ContentTemplate = null;
            cell.Content = box;
        }

        internal override FrameworkElement CreateEditor(GridViewCell cell, object item)
        {
            var box = new CheckBox { HorizontalAlignment = HorizontalAlignment.Center };
            box.SetBinding(ToggleButton.IsCheckedProperty, CopyBinding((Binding)DataMemberBinding, BindingMode.TwoWay, UpdateSourceTrigger.Explicit));
            return box;
        }
    }

    /// <summary>
    /// A bound column holding a key into ItemsSource: shows the chosen option's DisplayMemberPath
    /// and edits it in a combo box.
    /// </summary>
    public class GridViewComboBoxColumn : GridViewDataColumn
    {
        /// <summary>
        /// A dependency property, so a view can bind it to a list of its view model (the column
        /// sees the grid's DataContext).
        /// </summary>
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(
            nameof(ItemsSource), typeof(IEnumerable), typeof(GridViewComboBoxColumn),
            new PropertyMetadata(null, (d, e) => ((GridViewComboBoxColumn)d).OnItemsSourceChanged((IEnumerable)e.NewValue)));

        private List<object> options;

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        private void OnItemsSourceChanged(IEnumerable value)
        {
            // A query is read once; a live collection is read on each lookup.
            options = value == null || value is INotifyCollectionChanged ? null : value.Cast<object>().ToList();
            Owner?.RefreshRows();
        }

        public string SelectedValueMemberPath { get; set; }

        public string DisplayMemberPath { get; set; }

        public Style EditableComboBoxStyle { get; set; }

        internal override object GetDisplayValue(object item)
        {
            return Lookup(GetCellValue(item));
        }

        internal override string FormatDisplay(object value)
        {
            return Format(Lookup(value));
        }

        internal override FrameworkElement CreateEditor(GridViewCell cell, object item)
        {
            if (CellEditTemplate != null || !(DataMemberBinding is Binding binding))
            {
                return base.CreateEditor(cell, item);
            }
            var combo = new RadComboBox
            {
                ItemsSource = options ?? ItemsSource,
                SelectedValuePath = SelectedValueMemberPath,
                DisplayMemberPath = DisplayMemberPath
            };
            if (EditableComboBoxStyle != null)
            {
                combo.Style = EditableComboBoxStyle;
            }
            combo.SetBinding(Selector.SelectedValueProperty, CopyBinding(binding, BindingMode.TwoWay, UpdateSourceTrigger.Explicit));
            return combo;
        }

        private object Lookup(object value)
        {
            IEnumerable source = (IEnumerable)options ?? ItemsSource;
            if (value == null || source == null)
            {
                return null;
            }
            foreach (object option in source)
            {
                if (Equals(MemberPath.GetValue(option, SelectedValueMemberPath), value))
                {
                    return MemberPath.GetValue(option, DisplayMemberPath);
                }
            }
            return null;
        }
    }

    /// <summary>
    /// A read-only column computed per row by Expression, a lambda over the row's type.
    /// </summary>
    public class GridViewExpressionColumn : GridViewColumn
    {
        private System.Linq.Expressions.Expression expression;
        private Delegate compiled;

        public System.Linq.Expressions.Expression Expression
        {
            get
            {
                return expression;
            }
            set
            {
                expression = value;
                compiled = (value as System.Linq.Expressions.LambdaExpression)?.Compile();
                Owner?.RefreshRows();
            }
        }

        internal override bool HasValue => compiled != null;

        internal override object GetCellValue(object item)
        {
            if (compiled == null || item == null)
            {
                return null;
            }
            try
            {
                return compiled.DynamicInvoke(item);
            }
            catch (Exception)
            {
                // A row of another type, or one the expression fails on, shows nothing.
                return null;
            }
        }

        internal override void ShowContent(GridViewCell cell, object item)
        {
            if (CellTemplate != null)
            {
                base.ShowContent(cell, item);
                return;
            }
            cell.ContentTemplate = null;
            cell.Content = new TextBlock { Text = Format(GetCellValue(item)) };
        }
    }

    /// <summary>
    /// A column of check boxes that select their rows.
    /// </summary>
    public class GridViewSelectColumn : GridViewColumn
    {
        internal override void ShowContent(GridViewCell cell, object item)
        {
            var box = new CheckBox { HorizontalAlignment = HorizontalAlignment.Center, Focusable = false };
            box.SetBinding(ToggleButton.IsCheckedProperty, new Binding
            {
                Path = new System.Windows.PropertyPath(Selector.IsSelectedProperty),
                RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(GridViewRow), 1),
                Mode = BindingMode.OneWay
            });
            box.Click += (s, e) => Owner?.ToggleSelection(item);
            cell.ContentTemplate = null;
            cell.Content = box;
        }
    }

    /// <summary>
    /// A column of buttons that show or hide their row's details.
    /// </summary>
    public class GridViewToggleRowDetailsColumn : GridViewColumn
    {
        internal override void ShowContent(GridViewCell cell, object item)
        {
            var button = new ToggleButton { Content = "+", Width = 18, Height = 18, Padding = new Thickness(0), Focusable = false };
            button.IsChecked = cell.Row?.AreDetailsVisible;
            button.Click += (s, e) => cell.Row?.ToggleDetails();
            cell.ContentTemplate = null;
            cell.Content = button;
        }
    }

    /// <summary>
    /// Marks a grid as hierarchical: each row can open its HierarchyChildTemplate.
    /// </summary>
    public class GridViewTableDefinition
    {
    }

    /// <summary>
    /// A grid's columns, also found by UniqueName.
    /// </summary>
    public class GridViewColumnCollection : ObservableCollection<GridViewColumn>
    {
        public GridViewColumn this[string uniqueName] => this.FirstOrDefault(c => c.UniqueName == uniqueName);
    }

    /// <summary>
    /// A column width: a number of pixels, "Auto" or "*" (sized to content).
    /// </summary>
    [TypeConverter(typeof(GridViewLengthConverter))]
    public struct GridViewLength
    {
        private readonly double value;
        private readonly bool isPixel;
        private readonly double displayValue;

        /// <summary>
        /// Internal in this stub and without a unit type, unlike Telerik's GridViewLength, which
        /// has public constructors, including one taking a GridViewLengthUnitType.
        /// </summary>
        internal GridViewLength(double value, bool isPixel, double displayValue)
        {
            this.value = value;
            this.isPixel = isPixel;
            this.displayValue = displayValue;
        }

        /// <summary>
        /// The width the column is shown at.
        /// </summary>
        public double DisplayValue => displayValue > 0 ? displayValue : (isPixel ? value : 0);

        /// <summary>
        /// The width asked for: the pixels given, or the shown width of a sized-to-content column.
        /// </summary>
        public double DesiredValue => isPixel ? value : displayValue;

        internal GridLength GridLength => isPixel ? new GridLength(value) : GridLength.Auto;

        public static implicit operator GridViewLength(double value)
        {
            return new GridViewLength(value, true, 0);
        }

        internal bool IsSameSize(GridViewLength other)
        {
            return isPixel == other.isPixel && Math.Abs(value - other.value) < 0.5;
        }

        internal GridViewLength WithDisplayValue(double shown)
        {
            return new GridViewLength(value, isPixel, shown);
        }
    }

    public class GridViewLengthConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string text)
            {
                text = text.Trim();
                // "*" and any star value such as "2*" give the same sized-to-content width here,
                // while Telerik sizes a star column to a proportional share of the space left
                // over.
                if (text.Equals("Auto", StringComparison.OrdinalIgnoreCase) || text.EndsWith("*", StringComparison.Ordinal))
                {
                    return new GridViewLength(0, false, 0);
                }
                // Any other text goes to double.Parse, so Telerik's "SizeToCells" and
                // "SizeToHeader" widths throw a FormatException in this stub instead of being
                // accepted.
                return (GridViewLength)double.Parse(text, CultureInfo.InvariantCulture);
            }
            return base.ConvertFrom(context, culture, value);
        }
    }
}
