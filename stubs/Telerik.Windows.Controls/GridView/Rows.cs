// Stand-in for Telerik UI for WPF, written from the project's callers: the grid's row, cell, group
// header and search panel elements (templates in Themes/generic.xaml).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Telerik.Windows.Controls.GridView.SearchPanel;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls.GridView
{
    /// <summary>
    /// The container of one item: a cell per visible column, and below them the row details or
    /// the hierarchy child when shown.
    /// </summary>
    public class GridViewRow : Control
    {
        private Grid cellsPanel;
        private ContentPresenter details;
        private ToggleButton expander;
        private bool? detailsToggled;
        private bool detailsLoaded;
        private INotifyPropertyChanged observed;

        static GridViewRow()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(GridViewRow), new FrameworkPropertyMetadata(typeof(GridViewRow)));
        }

        /// <summary>
        /// The constructor is internal in this stub, so only the grid can create rows. Telerik's
        /// GridViewRow has a public constructor, and custom row classes derive from it.
        /// </summary>
        internal GridViewRow()
        {
        }

        public object Item { get; private set; }

        /// <summary>
        /// IsExpanded has a private setter in this stub and changes only through the expander
        /// button. In Telerik's GridViewRow, IsExpanded is a dependency property that a row style
        /// setter or code can set.
        /// </summary>
        public bool IsExpanded { get; private set; }

        internal GridViewDataControl Owner { get; private set; }

        internal bool AreDetailsVisible => detailsToggled
            ?? (Owner != null && (Owner.RowDetailsVisibilityMode == DataGridRowDetailsVisibilityMode.Visible
                || (Owner.RowDetailsVisibilityMode == DataGridRowDetailsVisibilityMode.VisibleWhenSelected && Selector.GetIsSelected(this))));

        internal IEnumerable<GridViewCell> Cells => cellsPanel?.Children.OfType<GridViewCell>() ?? Enumerable.Empty<GridViewCell>();

        /// <summary>
        /// Commits the cell being edited; false if validation kept it open.
        /// </summary>
        public bool CommitEdit()
        {
            return Owner == null || Owner.CommitEdit();
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            cellsPanel = GetTemplateChild("PART_Cells") as Grid;
            details = GetTemplateChild("PART_Details") as ContentPresenter;
            BuildCells();
            UpdateDetails();
        }

        internal void Attach(GridViewDataControl owner, object item)
        {
            Detach();
            Owner = owner;
            Item = item;
            observed = item as INotifyPropertyChanged;
            if (observed != null)
            {
                observed.PropertyChanged += OnItemPropertyChanged;
            }
            BuildCells();
            UpdateDetails();
        }

        internal void Detach()
        {
            if (observed != null)
            {
                observed.PropertyChanged -= OnItemPropertyChanged;
                observed = null;
            }
        }

        internal void BuildCells()
        {
            if (cellsPanel == null || Owner == null)
            {
                return;
            }

            cellsPanel.Children.Clear();
            cellsPanel.ColumnDefinitions.Clear();
            if (Owner.IsHierarchical)
            {
                cellsPanel.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(GridViewDataControl.ExpanderWidth) });
                expander = new ToggleButton { Content = IsExpanded ? "-" : "+", Margin = new Thickness(2), Padding = new Thickness(0), Focusable = false, IsChecked = IsExpanded };
                expander.Click += (s, e) => ToggleExpanded();
                cellsPanel.Children.Add(expander);
            }
            foreach (GridViewColumn column in Owner.VisibleColumns)
            {
                cellsPanel.ColumnDefinitions.Add(new ColumnDefinition { Width = column.Width.GridLength, SharedSizeGroup = column.SizeGroup });
                var cell = new GridViewCell(column, this);
                Grid.SetColumn(cell, cellsPanel.ColumnDefinitions.Count - 1);
                cellsPanel.Children.Add(cell);
                cell.ShowDisplay();
            }
        }

        /// <summary>
        /// Shows again the cells computed from other members (expression columns).
        /// </summary>
        internal void RefreshComputed()
        {
            foreach (GridViewCell cell in Cells.Where(c => c.Column is GridViewExpressionColumn && !c.IsInEditMode).ToList())
            {
                cell.ShowDisplay();
            }
        }

        internal void ToggleDetails()
        {
            detailsToggled = !AreDetailsVisible;
            UpdateDetails();
        }

        internal void UpdateDetails()
        {
            if (details == null || Owner == null)
            {
                return;
            }

            // An expanded row shows its hierarchy child in place of its row details in this stub.
            // In Telerik's GridViewRow, the row details and the hierarchy child are separate parts
            // of the row and can show at the same time.
            DataTemplate template = IsExpanded ? Owner.HierarchyChildTemplate : (AreDetailsVisible ? Owner.RowDetailsTemplate : null);
            if (template == null)
            {
                details.Visibility = Visibility.Collapsed;
                return;
            }
            if (details.ContentTemplate != template)
            {
                details.ContentTemplate = template;
                details.Content = Item;
                detailsLoaded = false;
            }
            details.Visibility = Visibility.Visible;
            if (!detailsLoaded)
            {
                detailsLoaded = true;
                details.ApplyTemplate();
                var root = VisualTreeHelper.GetChildrenCount(details) > 0 ? VisualTreeHelper.GetChild(details, 0) as FrameworkElement : null;
                if (root != null && template == Owner.RowDetailsTemplate)
                {
                    Owner.OnLoadingRowDetails(root);
                }
            }
        }

        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            Owner?.OnRowMouseDown(this);
            base.OnPreviewMouseLeftButtonDown(e);
        }

        private void ToggleExpanded()
        {
            IsExpanded = !IsExpanded;
            if (!Owner.OnRowIsExpandedChanging(this))
            {
                IsExpanded = !IsExpanded;
            }
            if (expander != null)
            {
                expander.IsChecked = IsExpanded;
                expander.Content = IsExpanded ? "-" : "+";
            }
            UpdateDetails();
        }

        private void OnItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (!Dispatcher.CheckAccess())
            {
                Dispatcher.BeginInvoke(new Action(() => OnItemPropertyChanged(sender, e)));
                return;
            }
            RefreshComputed();
            Owner?.RefreshFooter();
        }
    }

    /// <summary>
    /// One cell: its column's display element, or its editor while edited.
    /// </summary>
    public class GridViewCell : ContentControl
    {
        static GridViewCell()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(GridViewCell), new FrameworkPropertyMetadata(typeof(GridViewCell)));
        }

        internal GridViewCell(GridViewColumn column, GridViewRow row)
        {
            Column = column;
            Row = row;
            if (column.CellStyle != null)
            {
                Style = column.CellStyle;
            }
        }

        public GridViewColumn Column { get; }

        internal GridViewRow Row { get; }

        internal FrameworkElement Editor { get; private set; }

        internal bool IsInEditMode => Editor != null;

        internal object EditorValue
        {
            get
            {
                switch (Editor)
                {
                    case TextBox box:
                        return box.Text;
                    case Selector selector:
                        return selector.SelectedValue;
                    case ToggleButton toggle:
                        return toggle.IsChecked;
                    default:
                        return null;
                }
            }
        }

        internal void ShowDisplay()
        {
            Editor = null;
            ToolTip = null;
            Column.ShowContent(this, Row.Item);
        }

        internal bool BeginEdit()
        {
            FrameworkElement editor = Column.CreateEditor(this, Row.Item);
            if (editor == null)
            {
                return false;
            }
            Editor = editor;
            ContentTemplate = null;
            Content = editor;
            editor.Loaded += (s, e) =>
            {
                if (editor is ContentPresenter)
                {
                    editor.MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
                }
                else
                {
                    editor.Focus();
                    (editor as TextBox)?.SelectAll();
                }
            };
            return true;
        }

        /// <summary>
        /// Writes the editor's values to the row item.
        /// </summary>
        internal void CommitEditor()
        {
            if (Editor != null)
            {
                BindingSources.Update(Editor);
            }
        }

        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            if (Row?.Owner != null)
            {
                Row.Owner.CurrentColumn = Column;
            }
            base.OnPreviewMouseLeftButtonDown(e);
        }

        protected override void OnMouseDoubleClick(MouseButtonEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            Row?.Owner?.BeginEdit(this);
        }

        protected override void OnIsKeyboardFocusWithinChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnIsKeyboardFocusWithinChanged(e);
            if (!(bool)e.NewValue && IsInEditMode)
            {
                // Focus leaving the cell (checked once focus has settled) commits the edit.
                Dispatcher.BeginInvoke(DispatcherPriority.Input, new Action(() =>
                {
                    if (IsInEditMode && !IsKeyboardFocusWithin)
                    {
                        Row?.Owner?.CommitEdit();
                    }
                }));
            }
        }
    }

    /// <summary>
    /// The header of a group of rows; IsExpanded shows or hides the group's rows.
    /// </summary>
    public class GroupHeaderRow : Control
    {
        public static readonly DependencyProperty IsExpandedProperty = DependencyProperty.Register(
            nameof(IsExpanded), typeof(bool), typeof(GroupHeaderRow),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnIsExpandedChanged));

        private GridViewDataControl owner;
        private bool initializing;

        static GroupHeaderRow()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(GroupHeaderRow), new FrameworkPropertyMetadata(typeof(GroupHeaderRow)));
        }

        public GroupHeaderRow()
        {
            Loaded += OnLoaded;
        }

        public IGroup Group { get; private set; }

        public bool IsExpanded
        {
            get { return (bool)GetValue(IsExpandedProperty); }
            set { SetValue(IsExpandedProperty, value); }
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            owner = this.ParentOfType<GridViewDataControl>();
            if (DataContext is CollectionViewGroup group && owner != null)
            {
                Group = new GroupKey(group.Name);
                initializing = true;
                IsExpanded = owner.IsGroupExpanded(Group);
                initializing = false;
            }
        }

        private static void OnIsExpandedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var header = (GroupHeaderRow)d;
            if (!header.initializing && header.Group != null)
            {
                header.owner?.OnGroupExpandedChanged(header);
            }
        }
    }

    /// <summary>
    /// The search box above a grid; its DataContext is the grid's SearchViewModel.
    /// </summary>
    public class GridViewSearchPanel : Control
    {
        static GridViewSearchPanel()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(GridViewSearchPanel), new FrameworkPropertyMetadata(typeof(GridViewSearchPanel)));
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            if (GetTemplateChild("PART_Clear") is ButtonBase clear)
            {
                clear.Click += (s, e) =>
                {
                    if (DataContext is SearchViewModel search)
                    {
                        search.SearchText = string.Empty;
                    }
                };
            }
        }
    }

    /// <summary>
    /// A group's identity: its key, so that the same group found after a reload is equal.
    /// </summary>
    internal sealed class GroupKey : IGroup
    {
        internal GroupKey(object name)
        {
            Name = name;
        }

        internal object Name { get; }

        public override bool Equals(object obj)
        {
            return obj is GroupKey other && Equals(Name, other.Name);
        }

        public override int GetHashCode()
        {
            return Name?.GetHashCode() ?? 0;
        }
    }

    /// <summary>
    /// A text block showing a bound value formatted by its column.
    /// </summary>
    internal sealed class CellText : TextBlock
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            "Value", typeof(object), typeof(CellText),
            new PropertyMetadata(null, (d, e) => ((CellText)d).Text = ((CellText)d).column.FormatDisplay(e.NewValue)));

        private readonly GridViewColumn column;

        internal CellText(GridViewColumn column)
        {
            this.column = column;
            VerticalAlignment = VerticalAlignment.Center;
            TextTrimming = TextTrimming.CharacterEllipsis;
        }
    }

    /// <summary>
    /// Evaluates a binding against an item, off screen.
    /// </summary>
    internal sealed class BindingEvaluator : FrameworkElement
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            "Value", typeof(object), typeof(BindingEvaluator));

        private readonly BindingBase binding;
        private BindingExpressionBase expression;

        internal BindingEvaluator(BindingBase binding)
        {
            this.binding = binding;
        }

        internal object Evaluate(object item)
        {
            try
            {
                DataContext = item;
                if (expression == null)
                {
                    expression = SetBinding(ValueProperty, binding);
                }
                expression.UpdateTarget();
                object value = GetValue(ValueProperty);
                return value == DependencyProperty.UnsetValue ? null : value;
            }
            catch (Exception)
            {
                // Off screen a binding to the row's ancestors finds nothing; its converter may
                // fail on that.
                return null;
            }
        }
    }

    internal static class BindingSources
    {
        /// <summary>
        /// Pushes every binding under root to its source.
        /// </summary>
        internal static void Update(DependencyObject root)
        {
            LocalValueEnumerator values = root.GetLocalValueEnumerator();
            while (values.MoveNext())
            {
                BindingExpressionBase expression = BindingOperations.GetBindingExpressionBase(root, values.Current.Property);
                try
                {
                    expression?.UpdateSource();
                }
                catch (InvalidOperationException)
                {
                    // A one-way binding has no source to write.
                }
            }
            int count = root is Visual ? VisualTreeHelper.GetChildrenCount(root) : 0;
            for (int i = 0; i < count; i++)
            {
                Update(VisualTreeHelper.GetChild(root, i));
            }
        }
    }
}
