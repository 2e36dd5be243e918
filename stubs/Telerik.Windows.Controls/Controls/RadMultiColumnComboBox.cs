// Stand-in for Telerik UI for WPF, written from the project's callers: a combo box whose drop-down
// is a grid of the items of its ItemsSourceProvider, with single or multiple selection (template
// in Themes/generic.xaml).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// The items and columns of a RadMultiColumnComboBox's drop-down grid.
    /// </summary>
    public class GridViewItemsSourceProvider : FrameworkContentElement
    {
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(
            nameof(ItemsSource), typeof(IEnumerable), typeof(GridViewItemsSourceProvider),
            new PropertyMetadata(null, (d, e) => ((GridViewItemsSourceProvider)d).ItemsSourceChanged?.Invoke(d, EventArgs.Empty)));

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public bool AutoGenerateColumns { get; set; } = true;

        public GridViewColumnCollection Columns { get; } = new GridViewColumnCollection();

        internal event EventHandler ItemsSourceChanged;
    }

    public class RadMultiColumnComboBox : Control
    {
        private GridViewItemsSourceProvider itemsSourceProvider;
        private RadGridView grid;
        private TextBlock text;
        private Popup popup;
        private bool syncing;

        static RadMultiColumnComboBox()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(RadMultiColumnComboBox), new FrameworkPropertyMetadata(typeof(RadMultiColumnComboBox)));
        }

        public RadMultiColumnComboBox()
        {
            SelectedItems.CollectionChanged += OnSelectedItemsChanged;
        }

        public event EventHandler<SelectionChangeEventArgs> SelectionChanged;

        public GridViewItemsSourceProvider ItemsSourceProvider
        {
            get
            {
                return itemsSourceProvider;
            }
            set
            {
                if (itemsSourceProvider != null)
                {
                    itemsSourceProvider.ItemsSourceChanged -= OnItemsSourceChanged;
                }
                itemsSourceProvider = value;
                if (itemsSourceProvider != null)
                {
                    itemsSourceProvider.ItemsSourceChanged += OnItemsSourceChanged;
                }
                ConnectGrid();
            }
        }

        public RadObservableCollection<object> SelectedItems { get; } = new RadObservableCollection<object>();

        public object SelectedItem => SelectedItems.FirstOrDefault();

        public int SelectedIndex
        {
            get
            {
                object selected = SelectedItem;
                IEnumerable source = ItemsSourceProvider?.ItemsSource;
                if (selected == null || source == null)
                {
                    return -1;
                }
                int index = 0;
                foreach (object item in source)
                {
                    if (Equals(item, selected))
                    {
                        return index;
                    }
                    index++;
                }
                return -1;
            }
        }

        public SelectionMode SelectionMode { get; set; }

        public string DisplayMemberPath { get; set; }

        public void CloseDropDown()
        {
            if (popup != null)
            {
                popup.IsOpen = false;
            }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            if (grid != null)
            {
                grid.SelectionChanged -= OnGridSelectionChanged;
            }
            grid = GetTemplateChild("PART_Grid") as RadGridView;
            text = GetTemplateChild("PART_Text") as TextBlock;
            popup = GetTemplateChild("PART_Popup") as Popup;
            ConnectGrid();
            ShowText();
        }

        private void ConnectGrid()
        {
            if (grid == null || ItemsSourceProvider == null)
            {
                return;
            }
            grid.SelectionChanged -= OnGridSelectionChanged;
            grid.SelectionMode = SelectionMode;
            grid.AutoGenerateColumns = ItemsSourceProvider.AutoGenerateColumns;
            foreach (GridViewColumn column in ItemsSourceProvider.Columns.Where(c => !grid.Columns.Contains(c)).ToList())
            {
                grid.Columns.Add(column);
            }
            grid.ItemsSource = ItemsSourceProvider.ItemsSource;
            syncing = true;
            grid.SelectedItems.Clear();
            foreach (object item in SelectedItems)
            {
                grid.SelectedItems.Add(item);
            }
            syncing = false;
            grid.SelectionChanged += OnGridSelectionChanged;
        }

        private void OnItemsSourceChanged(object sender, EventArgs e)
        {
            if (grid != null)
            {
                grid.ItemsSource = ItemsSourceProvider.ItemsSource;
            }
        }

        private void OnGridSelectionChanged(object sender, SelectionChangeEventArgs e)
        {
            if (syncing)
            {
                return;
            }
            syncing = true;
            try
            {
                SelectedItems.Clear();
                foreach (object item in grid.SelectedItems)
                {
                    SelectedItems.Add(item);
                }
            }
            finally
            {
                syncing = false;
            }
            ShowText();
            if (SelectionMode == SelectionMode.Single)
            {
                CloseDropDown();
            }
            SelectionChanged?.Invoke(this, e);
        }

        private void OnSelectedItemsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (syncing)
            {
                return;
            }
            if (grid != null)
            {
                syncing = true;
                try
                {
                    grid.SelectedItems.Clear();
                    foreach (object item in SelectedItems)
                    {
                        grid.SelectedItems.Add(item);
                    }
                }
                finally
                {
                    syncing = false;
                }
            }
            ShowText();
            SelectionChanged?.Invoke(this, new SelectionChangeEventArgs(
                (IList)e.NewItems ?? new List<object>(), (IList)e.OldItems ?? new List<object>()));
        }

        private void ShowText()
        {
            if (text != null)
            {
                text.Text = string.Join(", ", SelectedItems.Select(i => MemberPath.GetValue(i, DisplayMemberPath)));
            }
        }
    }
}
