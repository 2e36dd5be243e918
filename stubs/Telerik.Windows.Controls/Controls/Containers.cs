// Stand-in for Telerik UI for WPF, written from the project's callers: a busy overlay on
// ContentControl, tabs on TabControl/TabItem, and a data pager that pages through a grid's rows,
// or hands a grid bound to its PagedSource one page of its Source (templates in
// Themes/generic.xaml).
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Telerik.Windows.Controls.GridView;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Shows its content, covered by a progress overlay while IsBusy.
    /// </summary>
    public class RadBusyIndicator : ContentControl
    {
        public static readonly DependencyProperty IsBusyProperty = DependencyProperty.Register(
            nameof(IsBusy), typeof(bool), typeof(RadBusyIndicator), new PropertyMetadata(false));

        static RadBusyIndicator()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(RadBusyIndicator), new FrameworkPropertyMetadata(typeof(RadBusyIndicator)));
        }

        public bool IsBusy
        {
            get { return (bool)GetValue(IsBusyProperty); }
            set { SetValue(IsBusyProperty, value); }
        }
    }

    public class RadSelectionChangedEventArgs : SelectionChangedEventArgs
    {
        internal RadSelectionChangedEventArgs(IList removedItems, IList addedItems)
            : base(Selector.SelectionChangedEvent, removedItems, addedItems)
        {
        }
    }

    /// <summary>
    /// A tab control that raises PreviewSelectionChanged before SelectionChanged.
    /// </summary>
    public class RadTabControl : TabControl
    {
        public event EventHandler<RadSelectionChangedEventArgs> PreviewSelectionChanged;

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            PreviewSelectionChanged?.Invoke(this, new RadSelectionChangedEventArgs(e.RemovedItems, e.AddedItems));
            base.OnSelectionChanged(e);
        }
    }

    public class RadTabItem : TabItem
    {
    }

    /// <summary>
    /// Pages through Source, PageSize rows a page (all rows when PageSize is 0); when Source is a
    /// grid's Items, moving to a page scrolls the grid to that page's first row.
    /// </summary>
    public class RadDataPager : Control
    {
        public static readonly DependencyProperty SourceProperty = DependencyProperty.Register(
            nameof(Source), typeof(IEnumerable), typeof(RadDataPager), new PropertyMetadata(null, OnSourceChanged));

        private static readonly DependencyPropertyKey PagedSourcePropertyKey = DependencyProperty.RegisterReadOnly(
            nameof(PagedSource), typeof(IEnumerable), typeof(RadDataPager), new PropertyMetadata(null));

        public static readonly DependencyProperty PagedSourceProperty = PagedSourcePropertyKey.DependencyProperty;

        private int pageIndex;
        private int pageSize;
        private TextBlock info;

        static RadDataPager()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(RadDataPager), new FrameworkPropertyMetadata(typeof(RadDataPager)));
        }

        public IEnumerable Source
        {
            get { return (IEnumerable)GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }
        }

        public int PageSize
        {
            get
            {
                return pageSize;
            }
            set
            {
                pageSize = value;
                UpdatePagedSource();
            }
        }

        /// <summary>
        /// The rows of the current page of Source, for a grid bound to it; all of Source when
        /// PageSize is 0.
        /// </summary>
        public IEnumerable PagedSource
        {
            get { return (IEnumerable)GetValue(PagedSourceProperty); }
        }

        private int Count => Source == null ? 0 : (Source as ICollection)?.Count ?? Source.Cast<object>().Count();

        private int PageCount => PageSize <= 0 ? 1 : Math.Max(1, (Count + PageSize - 1) / PageSize);

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            Hook("PART_First", () => 0);
            Hook("PART_Previous", () => pageIndex - 1);
            Hook("PART_Next", () => pageIndex + 1);
            Hook("PART_Last", () => PageCount - 1);
            info = GetTemplateChild("PART_Info") as TextBlock;
            ShowInfo();
        }

        private void Hook(string part, Func<int> target)
        {
            if (GetTemplateChild(part) is ButtonBase button)
            {
                button.Click += (s, e) => MoveTo(target());
            }
        }

        private void MoveTo(int page)
        {
            pageIndex = Math.Max(0, Math.Min(page, PageCount - 1));
            if (Source is ItemCollection items && PageSize > 0 && pageIndex * PageSize < items.Count)
            {
                GridViewDataControl.FromItems(items)?.ScrollIntoView(items[pageIndex * PageSize]);
            }
            UpdatePagedSource();
            ShowInfo();
        }

        private void UpdatePagedSource()
        {
            // A pager over a grid's own rows pages by scrolling; nothing is bound to its PagedSource.
            if (Source is ItemCollection)
            {
                return;
            }
            SetValue(PagedSourcePropertyKey, Source == null || PageSize <= 0
                ? Source
                : Source.Cast<object>().Skip(pageIndex * PageSize).Take(PageSize).ToList());
        }

        private void ShowInfo()
        {
            if (info != null)
            {
                info.Text = $"{Math.Min(pageIndex + 1, PageCount)} / {PageCount}  ({Count})";
            }
        }

        private static void OnSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var pager = (RadDataPager)d;
            if (e.OldValue is INotifyCollectionChanged oldSource)
            {
                oldSource.CollectionChanged -= pager.OnSourceCollectionChanged;
            }
            if (e.NewValue is INotifyCollectionChanged newSource)
            {
                newSource.CollectionChanged += pager.OnSourceCollectionChanged;
            }
            pager.pageIndex = 0;
            pager.UpdatePagedSource();
            pager.ShowInfo();
        }

        private void OnSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            pageIndex = Math.Min(pageIndex, PageCount - 1);
            UpdatePagedSource();
            ShowInfo();
        }
    }
}
