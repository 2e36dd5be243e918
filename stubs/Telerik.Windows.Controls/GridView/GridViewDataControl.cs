// Stand-in for Telerik UI for WPF, written from the project's callers: the data grid, on WPF's
// ItemsControl. Rows of cells under a header of the columns (click to sort), with selection,
// filters and a search panel, grouping, row details and hierarchy, editing, inserting and
// deleting rows, column footers of aggregates, and export of the shown rows to xlsx and pdf.
// The group panel, column freezing and reordering, filter menus and the row indicator are not
// drawn; their settings are kept.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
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
    public class GridViewDataControl : ItemsControl
    {
        public static readonly DependencyProperty IsBusyProperty = DependencyProperty.Register(
            nameof(IsBusy), typeof(bool), typeof(GridViewDataControl), new PropertyMetadata(false));

        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register(
            nameof(SelectedItem), typeof(object), typeof(GridViewDataControl),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnSelectedItemChanged));

        internal const double ExpanderWidth = 22;

        private static readonly ConditionalWeakTable<ItemCollection, GridViewDataControl> GridsByItems = new ConditionalWeakTable<ItemCollection, GridViewDataControl>();

        private readonly SearchViewModel search = new SearchViewModel();
        private readonly Dictionary<IGroup, bool> groupStates = new Dictionary<IGroup, bool>();
        private readonly List<GridViewColumn> attachedColumns = new List<GridViewColumn>();
        private readonly HashSet<GridViewColumn> generatedColumns = new HashSet<GridViewColumn>();
        private readonly List<ContentPresenter> headerPresenters = new List<ContentPresenter>();
        private List<object> selectionSnapshot = new List<object>();
        private Grid header;
        private Grid footer;
        private ButtonBase insertTop;
        private ButtonBase insertBottom;
        private GridViewSearchPanel searchPanel;
        private GridViewCell editingCell;
        private object anchorItem;
        private bool selecting;
        private bool committing;
        private bool dataLoadedPending;
        private bool showSearchPanel;
        private bool showInsertRow;
        private bool showColumnFooters;
        private GridViewNewRowPosition newRowPosition;
        private DataGridRowDetailsVisibilityMode rowDetailsVisibilityMode;

        static GridViewDataControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(GridViewDataControl), new FrameworkPropertyMetadata(typeof(GridViewDataControl)));
            CommandManager.RegisterClassCommandBinding(typeof(GridViewDataControl), new CommandBinding(
                RadGridViewCommands.SearchByText,
                (s, e) => ((GridViewDataControl)s).search.SearchText = e.Parameter as string));
        }

        public GridViewDataControl()
        {
            GridsByItems.Add(Items, this);
            Columns = new GridViewColumnCollection();
            Columns.CollectionChanged += OnColumnsChanged;
            SelectedItems = new ObservableCollection<object>();
            SelectedItems.CollectionChanged += (s, e) =>
            {
                if (!selecting)
                {
                    OnSelectionUpdated();
                }
            };
            SortDescriptors = new ObservableCollection<ColumnSortDescriptor>();
            SortDescriptors.CollectionChanged += (s, e) => ApplySort(true);
            FilterDescriptors = new FilterDescriptorCollection();
            FilterDescriptors.CollectionChanged += (s, e) => ApplyFilter();
            GroupDescriptors = new ObservableCollection<PropertyGroupDescriptor>();
            GroupDescriptors.CollectionChanged += (s, e) => ApplyGroups();
            ChildTableDefinitions = new ObservableCollection<GridViewTableDefinition>();
            search.PropertyChanged += (s, e) => ApplyFilter();
        }

        public event EventHandler<SelectionChangeEventArgs> SelectionChanged;

        public event EventHandler<GridViewAddingNewEventArgs> AddingNewDataItem;

        public event EventHandler<GridViewDeletingEventArgs> Deleting;

        public event EventHandler<GridViewDeletedEventArgs> Deleted;

        public event EventHandler<GridViewBeginningEditRoutedEventArgs> BeginningEdit;

        public event EventHandler<GridViewCellValidatingEventArgs> CellValidating;

        public event EventHandler<GridViewRowValidatingEventArgs> RowValidating;

        public event EventHandler<GridViewCellEditEndedEventArgs> CellEditEnded;

        public event EventHandler<RowCancelEventArgs> RowIsExpandedChanging;

        public event EventHandler<GroupRowEventArgs> GroupRowIsExpandedChanged;

        public event EventHandler<GridViewRowDetailsEventArgs> LoadingRowDetails;

        public event EventHandler<GridViewSortedEventArgs> Sorted;

        public event EventHandler<GridViewFilteringEventArgs> Filtering;

        public event EventHandler<GridViewFilteredEventArgs> Filtered;

        public event EventHandler<ColumnWidthChangedEventArgs> ColumnWidthChanged;

        public event EventHandler<GridViewElementExportingToDocumentEventArgs> ElementExportingToDocument;

        /// <summary>
        /// Raised once the rows of a new ItemsSource (or a reset of it) are in the grid.
        /// </summary>
        public event EventHandler DataLoaded;

        public GridViewColumnCollection Columns { get; }

        public ObservableCollection<object> SelectedItems { get; }

        public object SelectedItem
        {
            get { return GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }

        public SelectionMode SelectionMode { get; set; }

        /// <summary>
        /// Only stored in this stub, while Telerik's grid draws a busy indicator over its rows
        /// while this is true.
        /// </summary>
        public bool IsBusy
        {
            get { return (bool)GetValue(IsBusyProperty); }
            set { SetValue(IsBusyProperty, value); }
        }

        public GridViewColumn CurrentColumn { get; set; }

        /// <summary>
        /// The row whose cell is being edited; null when none is.
        /// </summary>
        public GridViewRow RowInEditMode => editingCell?.Row;

        public bool IsReadOnly { get; set; }

        public bool AutoGenerateColumns { get; set; } = true;

        public bool CanUserDeleteRows { get; set; } = true;

        public bool CanUserInsertRows { get; set; } = true;

        public bool AutoExpandGroups { get; set; }

        public bool ShowGroupPanel { get; set; }

        public bool CanUserFreezeColumns { get; set; }

        public bool CanUserGroupColumns { get; set; }

        public bool CanUserReorderColumns { get; set; }

        public bool IsFilteringAllowed { get; set; } = true;

        public Visibility RowIndicatorVisibility { get; set; }

        public bool ShowSearchPanel
        {
            get
            {
                return showSearchPanel;
            }
            set
            {
                showSearchPanel = value;
                UpdateChrome();
            }
        }

        public bool ShowInsertRow
        {
            get
            {
                return showInsertRow;
            }
            set
            {
                showInsertRow = value;
                UpdateChrome();
            }
        }

        public GridViewNewRowPosition NewRowPosition
        {
            get
            {
                return newRowPosition;
            }
            set
            {
                newRowPosition = value;
                UpdateChrome();
            }
        }

        public bool ShowColumnFooters
        {
            get
            {
                return showColumnFooters;
            }
            set
            {
                showColumnFooters = value;
                RefreshFooter();
            }
        }

        /// <summary>
        /// Typed with WPF DataGrid's enum in this stub, where Telerik uses its own
        /// GridViewRowDetailsVisibilityMode.
        /// </summary>
        public DataGridRowDetailsVisibilityMode RowDetailsVisibilityMode
        {
            get
            {
                return rowDetailsVisibilityMode;
            }
            set
            {
                rowDetailsVisibilityMode = value;
                foreach (GridViewRow row in RealizedRows.ToList())
                {
                    row.UpdateDetails();
                }
            }
        }

        public DataTemplate RowDetailsTemplate { get; set; }

        public DataTemplate HierarchyChildTemplate { get; set; }

        public ObservableCollection<GridViewTableDefinition> ChildTableDefinitions { get; }

        public ObservableCollection<PropertyGroupDescriptor> GroupDescriptors { get; }

        public ObservableCollection<ColumnSortDescriptor> SortDescriptors { get; }

        public FilterDescriptorCollection FilterDescriptors { get; }

        internal IEnumerable<GridViewColumn> VisibleColumns => Columns.Where(c => c.IsVisible);

        internal bool IsHierarchical => HierarchyChildTemplate != null || ChildTableDefinitions.Count > 0;

        /// <summary>
        /// The rows on screen (not those of grids nested in row details).
        /// </summary>
        private IEnumerable<GridViewRow> RealizedRows
        {
            get
            {
                var pending = new Stack<DependencyObject>();
                pending.Push(this);
                while (pending.Count > 0)
                {
                    DependencyObject current = pending.Pop();
                    for (int i = VisualTreeHelper.GetChildrenCount(current) - 1; i >= 0; i--)
                    {
                        DependencyObject child = VisualTreeHelper.GetChild(current, i);
                        if (child is GridViewRow row)
                        {
                            if (row.Owner == this)
                            {
                                yield return row;
                            }
                        }
                        else if (child is Visual)
                        {
                            pending.Push(child);
                        }
                    }
                }
            }
        }

        private IEnumerable<object> ShownItems => Items.Cast<object>().Where(i => i != CollectionView.NewItemPlaceholder);

        protected override IEnumerator LogicalChildren
        {
            get
            {
                var children = new List<object>();
                IEnumerator inherited = base.LogicalChildren;
                while (inherited != null && inherited.MoveNext())
                {
                    children.Add(inherited.Current);
                }
                children.AddRange(attachedColumns);
                return children.GetEnumerator();
            }
        }

        /// <summary>
        /// Shows the rows again from the source, with the current sort, filters and groups.
        /// </summary>
        public void Rebind()
        {
            CancelEdit();
            Items.Refresh();
            RefreshRows();
            RaiseDataLoaded();
        }

        /// <summary>
        /// Writes the cell being edited to its row; false when validation keeps it open.
        /// </summary>
        public bool CommitEdit()
        {
            if (editingCell == null || committing)
            {
                return true;
            }

            committing = true;
            try
            {
                GridViewCell cell = editingCell;
                var validating = new GridViewCellValidatingEventArgs(cell, cell.EditorValue);
                CellValidating?.Invoke(this, validating);
                if (!validating.IsValid)
                {
                    cell.ToolTip = validating.ErrorMessage;
                    return false;
                }

                cell.CommitEditor();
                editingCell = null;
                cell.ShowDisplay();
                CellEditEnded?.Invoke(this, new GridViewCellEditEndedEventArgs(cell, cell.Column.GetCellValue(cell.Row.Item)));

                // Row validation runs after every committed cell in this stub, while Telerik
                // raises RowValidating when the whole row's edit is committed.
                var rowValidating = new GridViewRowValidatingEventArgs(cell.Row);
                RowValidating?.Invoke(this, rowValidating);
                cell.Row.RefreshComputed();
                RefreshFooter();
                if (!rowValidating.IsValid || rowValidating.ValidationResults.Count > 0)
                {
                    string messages = string.Join(Environment.NewLine, rowValidating.ValidationResults.Select(r => r.ErrorMessage));
                    cell.Row.ToolTip = string.IsNullOrEmpty(messages) ? null : messages;
                    return false;
                }
                cell.Row.ToolTip = null;
                return true;
            }
            finally
            {
                committing = false;
            }
        }

        /// <summary>
        /// Leaves the cell being edited without writing its editor's value.
        /// </summary>
        public void CancelEdit()
        {
            if (editingCell != null)
            {
                GridViewCell cell = editingCell;
                editingCell = null;
                cell.ShowDisplay();
            }
        }

        public void ScrollIntoView(object item)
        {
            if (item == null)
            {
                return;
            }
            GridViewRow row = RowFor(item);
            // A row that is not on screen is scrolled to only when the items are not grouped,
            // unlike Telerik, which also brings items inside groups into view.
            if (row == null && Items.GroupDescriptions.Count == 0)
            {
                int index = Items.IndexOf(item);
                VirtualizingStackPanel panel = this.ChildrenOfType<VirtualizingStackPanel>().FirstOrDefault(p => GetItemsOwner(p) == this);
                if (index >= 0 && panel != null)
                {
                    panel.BringIndexIntoViewPublic(index);
                    UpdateLayout();
                    row = RowFor(item);
                }
            }
            row?.BringIntoView();
        }

        /// <summary>
        /// Adds a row: AddingNewDataItem may give the item (NewObject); otherwise one of the
        /// items' type is made. The new row is selected and its CurrentColumn cell edited.
        /// </summary>
        public void BeginInsert()
        {
            if (IsReadOnly || !CanUserInsertRows || !CommitEdit())
            {
                return;
            }

            var args = new GridViewAddingNewEventArgs(this);
            AddingNewDataItem?.Invoke(this, args);

            object item = null;
            if (Items is IEditableCollectionViewAddNewItem view)
            {
                if (args.NewObject != null && view.CanAddNewItem)
                {
                    item = view.AddNewItem(args.NewObject);
                    // The new item is committed to the source at once in this stub, while in
                    // Telerik it stays pending until the row's edit is committed, and cancelling
                    // that edit removes it.
                    view.CommitNew();
                }
                else if (args.NewObject == null && view.CanAddNew)
                {
                    item = view.AddNew();
                    view.CommitNew();
                }
            }
            if (item == null)
            {
                return;
            }

            SetSelection(new[] { item });
            ScrollIntoView(item);
            UpdateLayout();
            GridViewColumn column = CurrentColumn ?? VisibleColumns.FirstOrDefault(c => c.CanEdit && !c.IsReadOnly);
            GridViewCell cell = RowFor(item)?.Cells.FirstOrDefault(c => c.Column == column);
            if (cell != null)
            {
                BeginEdit(cell);
            }
        }

        public void ExpandGroup(IGroup group)
        {
            groupStates[group] = true;
            foreach (GroupHeaderRow headerRow in this.ChildrenOfType<GroupHeaderRow>().Where(h => Equals(h.Group, group)))
            {
                headerRow.IsExpanded = true;
            }
        }

        /// <summary>
        /// Writes the shown rows of the visible value columns to the stream as an xlsx workbook.
        /// </summary>
        public void ExportToXlsx(Stream stream)
        {
            XlsxExport.Write(stream, CollectExportTable());
        }

        /// <summary>
        /// Writes the shown rows of the visible value columns to the stream as a PDF table.
        /// </summary>
        public void ExportToPdf(Stream stream)
        {
            PdfExport.Write(stream, CollectExportTable(), FlowDirection);
        }

        internal static GridViewDataControl FromItems(ItemCollection items)
        {
            return GridsByItems.TryGetValue(items, out GridViewDataControl grid) ? grid : null;
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            header = GetTemplateChild("PART_Header") as Grid;
            footer = GetTemplateChild("PART_Footer") as Grid;
            searchPanel = GetTemplateChild("PART_SearchPanel") as GridViewSearchPanel;
            insertTop = GetTemplateChild("PART_InsertTop") as ButtonBase;
            insertBottom = GetTemplateChild("PART_InsertBottom") as ButtonBase;
            if (searchPanel != null)
            {
                searchPanel.DataContext = search;
            }
            if (insertTop != null)
            {
                insertTop.Click += (s, e) => BeginInsert();
            }
            if (insertBottom != null)
            {
                insertBottom.Click += (s, e) => BeginInsert();
            }
            if (GroupStyle.Count == 0 && Template.Resources["GroupItemStyle"] is Style groupItemStyle)
            {
                GroupStyle.Add(new GroupStyle { ContainerStyle = groupItemStyle });
            }
            UpdateChrome();
            BuildHeader();
            RefreshFooter();
        }

        internal void OnColumnsLayoutChanged()
        {
            RefreshRows();
        }

        internal void RefreshRows()
        {
            BuildHeader();
            foreach (GridViewRow row in RealizedRows.ToList())
            {
                row.BuildCells();
            }
            RefreshFooter();
        }

        internal void OnColumnFilterChanged()
        {
            // The Filtering arguments here are empty and cannot stop the filter, unlike Telerik's,
            // which have Cancel.
            Filtering?.Invoke(this, new GridViewFilteringEventArgs());
            ApplyFilter();
            Filtered?.Invoke(this, new GridViewFilteredEventArgs());
        }

        internal void OnColumnSortingChanged(GridViewColumn column)
        {
            ApplySort(true);
        }

        internal void RefreshFooter()
        {
            if (footer == null)
            {
                return;
            }
            footer.Visibility = ShowColumnFooters ? Visibility.Visible : Visibility.Collapsed;
            if (!ShowColumnFooters)
            {
                return;
            }

            footer.Children.Clear();
            footer.ColumnDefinitions.Clear();
            if (IsHierarchical)
            {
                footer.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(ExpanderWidth) });
            }
            List<object> items = ShownItems.ToList();
            foreach (GridViewColumn column in VisibleColumns)
            {
                footer.ColumnDefinitions.Add(new ColumnDefinition { Width = column.Width.GridLength, SharedSizeGroup = column.SizeGroup });
                var text = new TextBlock { Text = column.AggregateText(items), Margin = new Thickness(4, 2, 4, 2), FontWeight = FontWeights.Bold };
                Grid.SetColumn(text, footer.ColumnDefinitions.Count - 1);
                footer.Children.Add(text);
            }
        }

        internal void ToggleSelection(object item)
        {
            if (SelectedItems.Contains(item))
            {
                SelectedItems.Remove(item);
            }
            else if (SelectionMode == SelectionMode.Single)
            {
                SetSelection(new[] { item });
            }
            else
            {
                SelectedItems.Add(item);
            }
        }

        internal void OnRowMouseDown(GridViewRow row)
        {
            if (editingCell != null && editingCell.Row != row)
            {
                CommitEdit();
            }
            if (!IsKeyboardFocusWithin)
            {
                Focus();
            }

            object item = row.Item;
            bool control = (Keyboard.Modifiers & ModifierKeys.Control) != 0;
            bool shift = (Keyboard.Modifiers & ModifierKeys.Shift) != 0;
            if (SelectionMode == SelectionMode.Multiple || (SelectionMode == SelectionMode.Extended && control))
            {
                ToggleSelection(item);
                anchorItem = item;
            }
            else if (SelectionMode == SelectionMode.Extended && shift && anchorItem != null)
            {
                List<object> items = ShownItems.ToList();
                int from = items.IndexOf(anchorItem);
                int to = items.IndexOf(item);
                if (from >= 0 && to >= 0)
                {
                    SetSelection(items.GetRange(Math.Min(from, to), Math.Abs(to - from) + 1));
                }
            }
            else
            {
                if (SelectedItems.Count != 1 || SelectedItems[0] != item)
                {
                    SetSelection(new[] { item });
                }
                anchorItem = item;
            }
        }

        internal void BeginEdit(GridViewCell cell)
        {
            if (cell.IsInEditMode || IsReadOnly || cell.Column.IsReadOnly || !cell.Column.CanEdit || !CommitEdit())
            {
                return;
            }

            // The edit goes ahead whatever the handler does, because these arguments have no
            // Cancel.
            BeginningEdit?.Invoke(this, new GridViewBeginningEditRoutedEventArgs(cell));
            CurrentColumn = cell.Column;
            if (cell.BeginEdit())
            {
                editingCell = cell;
            }
        }

        internal void OnLoadingRowDetails(FrameworkElement detailsElement)
        {
            LoadingRowDetails?.Invoke(this, new GridViewRowDetailsEventArgs(detailsElement));
        }

        /// <summary>
        /// Tells RowIsExpandedChanging that the row's IsExpanded has changed; false if a handler
        /// cancelled the change.
        /// </summary>
        internal bool OnRowIsExpandedChanging(GridViewRow row)
        {
            var args = new RowCancelEventArgs(row);
            RowIsExpandedChanging?.Invoke(this, args);
            return !args.Cancel;
        }

        internal bool IsGroupExpanded(IGroup group)
        {
            return groupStates.TryGetValue(group, out bool expanded) ? expanded : AutoExpandGroups;
        }

        internal void OnGroupExpandedChanged(GroupHeaderRow headerRow)
        {
            groupStates[headerRow.Group] = headerRow.IsExpanded;
            GroupRowIsExpandedChanged?.Invoke(this, new GroupRowEventArgs(headerRow));
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new GridViewRow();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is GridViewRow;
        }

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);
            if (element is GridViewRow row)
            {
                Selector.SetIsSelected(row, SelectedItems.Contains(item));
                row.Attach(this, item);
            }
        }

        protected override void ClearContainerForItemOverride(DependencyObject element, object item)
        {
            (element as GridViewRow)?.Detach();
            base.ClearContainerForItemOverride(element, item);
        }

        protected override void OnItemsSourceChanged(IEnumerable oldValue, IEnumerable newValue)
        {
            CancelEdit();
            base.OnItemsSourceChanged(oldValue, newValue);
            ApplyGroups();
            ApplySort(false);
            ApplyFilter();
            SetSelection(SelectedItems.Where(i => Items.Contains(i)).ToList());
            // Columns are made once XAML has given the grid its own columns, if any.
            Dispatcher.BeginInvoke(DispatcherPriority.Loaded, new Action(GenerateColumns));
            RaiseDataLoaded();
        }

        protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);
            RefreshFooter();
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                RaiseDataLoaded();
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled)
            {
                return;
            }

            switch (e.Key)
            {
                case Key.Enter when editingCell != null:
                    CommitEdit();
                    Focus();
                    e.Handled = true;
                    break;
                case Key.Escape when editingCell != null:
                    CancelEdit();
                    Focus();
                    e.Handled = true;
                    break;
                case Key.F2 when editingCell == null:
                    GridViewColumn column = CurrentColumn ?? VisibleColumns.FirstOrDefault(c => c.CanEdit);
                    GridViewCell cell = RowFor(SelectedItem)?.Cells.FirstOrDefault(c => c.Column == column);
                    if (cell != null)
                    {
                        BeginEdit(cell);
                    }
                    e.Handled = true;
                    break;
                case Key.Delete when editingCell == null:
                    DeleteSelected();
                    e.Handled = true;
                    break;
                case Key.Insert when editingCell == null:
                    BeginInsert();
                    e.Handled = true;
                    break;
                case Key.Up when editingCell == null:
                case Key.Down when editingCell == null:
                    List<object> items = ShownItems.ToList();
                    int index = items.IndexOf(SelectedItem) + (e.Key == Key.Up ? -1 : 1);
                    if (index >= 0 && index < items.Count)
                    {
                        SetSelection(new[] { items[index] });
                        anchorItem = items[index];
                        ScrollIntoView(items[index]);
                    }
                    e.Handled = true;
                    break;
            }
        }

        private static void OnSelectedItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var grid = (GridViewDataControl)d;
            if (!grid.selecting)
            {
                grid.SetSelection(e.NewValue == null ? new object[0] : new[] { e.NewValue });
            }
        }

        private void SetSelection(IEnumerable<object> items)
        {
            List<object> wanted = items.ToList();
            if (wanted.SequenceEqual(SelectedItems))
            {
                return;
            }
            selecting = true;
            try
            {
                SelectedItems.Clear();
                foreach (object item in wanted)
                {
                    SelectedItems.Add(item);
                }
            }
            finally
            {
                selecting = false;
            }
            OnSelectionUpdated();
        }

        private void OnSelectionUpdated()
        {
            List<object> now = SelectedItems.ToList();
            List<object> added = now.Except(selectionSnapshot).ToList();
            List<object> removed = selectionSnapshot.Except(now).ToList();
            selectionSnapshot = now;

            selecting = true;
            try
            {
                SelectedItem = now.Contains(SelectedItem) ? SelectedItem : now.FirstOrDefault();
            }
            finally
            {
                selecting = false;
            }

            var chosen = new HashSet<object>(now);
            foreach (GridViewRow row in RealizedRows.ToList())
            {
                bool isSelected = chosen.Contains(row.Item);
                if (Selector.GetIsSelected(row) != isSelected)
                {
                    Selector.SetIsSelected(row, isSelected);
                    row.UpdateDetails();
                }
            }
            if (added.Count > 0 || removed.Count > 0)
            {
                SelectionChanged?.Invoke(this, new SelectionChangeEventArgs(added, removed));
            }
        }

        private void DeleteSelected()
        {
            if (IsReadOnly || !CanUserDeleteRows || SelectedItems.Count == 0)
            {
                return;
            }

            List<object> items = SelectedItems.ToList();
            var args = new GridViewDeletingEventArgs(items);
            Deleting?.Invoke(this, args);
            if (args.Cancel)
            {
                return;
            }

            var view = (IEditableCollectionView)Items;
            foreach (object item in items)
            {
                if (view.CanRemove && Items.Contains(item))
                {
                    view.Remove(item);
                }
            }
            SetSelection(new object[0]);
            Deleted?.Invoke(this, new GridViewDeletedEventArgs(items));
        }

        private GridViewRow RowFor(object item)
        {
            return item == null ? null : RealizedRows.FirstOrDefault(r => Equals(r.Item, item));
        }

        private void UpdateChrome()
        {
            if (searchPanel != null)
            {
                searchPanel.Visibility = ShowSearchPanel ? Visibility.Visible : Visibility.Collapsed;
            }
            bool canInsert = ShowInsertRow && !IsReadOnly && CanUserInsertRows;
            if (insertTop != null)
            {
                insertTop.Visibility = canInsert && NewRowPosition == GridViewNewRowPosition.Top ? Visibility.Visible : Visibility.Collapsed;
            }
            if (insertBottom != null)
            {
                insertBottom.Visibility = canInsert && NewRowPosition == GridViewNewRowPosition.Bottom ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        private void BuildHeader()
        {
            if (header == null)
            {
                return;
            }

            // A header given as an element (a text box) can have one parent only.
            foreach (ContentPresenter presenter in headerPresenters)
            {
                presenter.Content = null;
            }
            headerPresenters.Clear();
            header.Children.Clear();
            header.ColumnDefinitions.Clear();
            if (IsHierarchical)
            {
                header.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(ExpanderWidth) });
            }

            foreach (GridViewColumn column in VisibleColumns)
            {
                header.ColumnDefinitions.Add(new ColumnDefinition { Width = column.Width.GridLength, SharedSizeGroup = column.SizeGroup });
                var presenter = new ContentPresenter { Content = column.Header, Margin = new Thickness(4, 3, 4, 3), VerticalAlignment = VerticalAlignment.Center };
                headerPresenters.Add(presenter);
                var mark = new TextBlock
                {
                    Text = column.SortingState == SortingState.Ascending ? "▲" : column.SortingState == SortingState.Descending ? "▼" : string.Empty,
                    VerticalAlignment = VerticalAlignment.Center,
                    Margin = new Thickness(0, 0, 4, 0)
                };
                var panel = new DockPanel();
                DockPanel.SetDock(mark, Dock.Right);
                panel.Children.Add(mark);
                panel.Children.Add(presenter);
                var cell = new Border
                {
                    Child = panel,
                    Background = Brushes.Transparent,
                    BorderBrush = Brushes.LightGray,
                    BorderThickness = new Thickness(0, 0, 1, 1)
                };
                cell.MouseLeftButtonUp += (s, e) =>
                {
                    bool inTextBox = e.OriginalSource is TextBoxBase || (e.OriginalSource as DependencyObject)?.ParentOfType<TextBoxBase>() != null;
                    if (!inTextBox && column.HasValue)
                    {
                        CycleSort(column);
                    }
                };
                cell.SizeChanged += (s, e) =>
                {
                    if (e.WidthChanged && Math.Abs(column.ActualWidth - e.NewSize.Width) >= 0.5)
                    {
                        column.ActualWidth = e.NewSize.Width;
                        ColumnWidthChanged?.Invoke(this, new ColumnWidthChangedEventArgs());
                    }
                };
                Grid.SetColumn(cell, header.ColumnDefinitions.Count - 1);
                header.Children.Add(cell);
            }
        }

        private void CycleSort(GridViewColumn column)
        {
            SortingState next = column.SortingState == SortingState.None ? SortingState.Ascending
                : column.SortingState == SortingState.Ascending ? SortingState.Descending
                : SortingState.None;
            // In this stub every click resets the sort of all other columns, unlike Telerik, where
            // a Shift-click adds the column to a multi-column sort.
            foreach (GridViewColumn other in Columns.Where(c => c != column))
            {
                other.ResetSortingState();
            }
            SortDescriptors.Clear();
            column.SortingState = next;
        }

        private void ApplySort(bool raise)
        {
            var keys = SortDescriptors.Where(d => d.Column != null).Select(d => (d.Column, d.SortDirection)).ToList();
            foreach (GridViewColumn column in Columns.Where(c => c.SortingState != SortingState.None && keys.All(k => k.Column != c)))
            {
                keys.Add((column, column.SortingState == SortingState.Ascending ? ListSortDirection.Ascending : ListSortDirection.Descending));
            }

            if (ItemsSource != null && CollectionViewSource.GetDefaultView(ItemsSource) is ListCollectionView view)
            {
                if (keys.Count > 0 || view.CustomSort != null)
                {
                    view.CustomSort = keys.Count == 0 ? null : new ColumnComparer(keys);
                }
            }
            else if (Items.CanSort)
            {
                using (Items.DeferRefresh())
                {
                    Items.SortDescriptions.Clear();
                    foreach (var key in keys.Where(k => !string.IsNullOrEmpty(k.Column.BoundPath)))
                    {
                        Items.SortDescriptions.Add(new SortDescription(key.Column.BoundPath, key.SortDirection));
                    }
                }
            }

            BuildHeader();
            if (raise)
            {
                Sorted?.Invoke(this, new GridViewSortedEventArgs());
            }
        }

        private void ApplyFilter()
        {
            if (!Items.CanFilter)
            {
                return;
            }

            string text = search.SearchText;
            List<GridViewColumn> filtered = Columns.Where(c => c.ColumnFilterDescriptor.IsActive).ToList();
            List<FilterDescriptor> descriptors = FilterDescriptors.ToList();
            if (string.IsNullOrEmpty(text) && filtered.Count == 0 && descriptors.Count == 0)
            {
                if (Items.Filter != null)
                {
                    Items.Filter = null;
                }
            }
            else
            {
                List<GridViewColumn> searched = VisibleColumns.Where(c => c.HasValue).ToList();
                Items.Filter = item =>
                    descriptors.All(d => d.Matches(item))
                    && filtered.All(c => c.ColumnFilterDescriptor.Matches(c.GetCellValue(item)))
                    && (string.IsNullOrEmpty(text)
                        || searched.Any(c => c.FormatDisplay(c.GetCellValue(item)).IndexOf(text, StringComparison.CurrentCultureIgnoreCase) >= 0));
            }
            RefreshFooter();
        }

        private void ApplyGroups()
        {
            if (!Items.CanGroup)
            {
                return;
            }
            using (Items.DeferRefresh())
            {
                Items.GroupDescriptions.Clear();
                foreach (PropertyGroupDescriptor descriptor in GroupDescriptors)
                {
                    Items.GroupDescriptions.Add(new PropertyGroupDescription(descriptor.PropertyName));
                }
            }
        }

        private void GenerateColumns()
        {
            if (!AutoGenerateColumns || ItemsSource == null)
            {
                return;
            }

            Type type = ItemsSource.GetType().GetInterfaces()
                .Where(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>))
                .Select(i => i.GetGenericArguments()[0])
                .FirstOrDefault(t => t != typeof(object))
                ?? ShownItems.FirstOrDefault()?.GetType();
            if (type == null)
            {
                return;
            }

            // Generated columns come after the declared ones, for the properties no declared
            // column shows.
            var declared = new HashSet<string>(Columns.Where(c => !generatedColumns.Contains(c))
                .SelectMany(c => new[] { c.UniqueName, ((c as GridViewDataColumn)?.DataMemberBinding as Binding)?.Path?.Path })
                .Where(n => n != null));
            var properties = type.GetProperties().Where(p => p.CanRead && p.GetIndexParameters().Length == 0 && IsSimple(p.PropertyType) && !declared.Contains(p.Name)).ToList();
            if (generatedColumns.Select(c => c.UniqueName).SequenceEqual(properties.Select(p => p.Name)))
            {
                return;
            }
            foreach (GridViewColumn old in generatedColumns)
            {
                Columns.Remove(old);
            }
            generatedColumns.Clear();
            foreach (var property in properties)
            {
                var column = new GridViewDataColumn
                {
                    Header = property.Name,
                    UniqueName = property.Name,
                    DataMemberBinding = new Binding(property.Name),
                    IsReadOnly = !property.CanWrite
                };
                generatedColumns.Add(column);
                Columns.Add(column);
            }
        }

        private static bool IsSimple(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal)
                || type == typeof(DateTime) || type == typeof(DateTimeOffset) || type == typeof(TimeSpan) || type == typeof(Guid);
        }

        private void OnColumnsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            foreach (GridViewColumn column in attachedColumns.Except(Columns).ToList())
            {
                column.Owner = null;
                RemoveLogicalChild(column);
                attachedColumns.Remove(column);
                generatedColumns.Remove(column);
            }
            foreach (GridViewColumn column in Columns.Except(attachedColumns).ToList())
            {
                column.Owner = this;
                AddLogicalChild(column);
                attachedColumns.Add(column);
            }
            RefreshRows();
        }

        private void RaiseDataLoaded()
        {
            if (dataLoadedPending)
            {
                return;
            }
            dataLoadedPending = true;
            Dispatcher.BeginInvoke(DispatcherPriority.Loaded, new Action(() =>
            {
                dataLoadedPending = false;
                DataLoaded?.Invoke(this, EventArgs.Empty);
            }));
        }

        private ExportTable CollectExportTable()
        {
            CommitEdit();
            List<GridViewColumn> columns = VisibleColumns.Where(c => c.HasValue).ToList();
            var table = new ExportTable(columns.Select(c => c.HeaderText).ToArray(), columns.Select(c => c.DataFormatString).ToArray());
            foreach (object item in ShownItems)
            {
                var values = new object[columns.Count];
                var texts = new string[columns.Count];
                var numberFormats = new string[columns.Count];
                for (int i = 0; i < columns.Count; i++)
                {
                    values[i] = columns[i].GetDisplayValue(item);
                    texts[i] = columns[i].Format(values[i]);
                    var args = new GridViewElementExportingToDocumentEventArgs(values[i], columns[i]);
                    ElementExportingToDocument?.Invoke(this, args);
                    numberFormats[i] = args.NumberFormat;
                }
                table.Add(values, texts, numberFormats);
            }
            return table;
        }

        /// <summary>
        /// Orders rows by the shown values of the sort columns.
        /// </summary>
        private sealed class ColumnComparer : IComparer
        {
            private readonly List<(GridViewColumn Column, ListSortDirection Direction)> keys;

            internal ColumnComparer(List<(GridViewColumn Column, ListSortDirection Direction)> keys)
            {
                this.keys = keys;
            }

            public int Compare(object x, object y)
            {
                foreach (var key in keys)
                {
                    int result = CompareValues(key.Column.GetDisplayValue(x), key.Column.GetDisplayValue(y));
                    if (result != 0)
                    {
                        return key.Direction == ListSortDirection.Ascending ? result : -result;
                    }
                }
                return 0;
            }

            private static int CompareValues(object a, object b)
            {
                if (a == null || b == null)
                {
                    return a == null ? (b == null ? 0 : -1) : 1;
                }
                if (a.GetType() == b.GetType() && a is IComparable comparable)
                {
                    return comparable.CompareTo(b);
                }
                return string.Compare(a.ToString(), b.ToString(), StringComparison.CurrentCulture);
            }
        }
    }
}
