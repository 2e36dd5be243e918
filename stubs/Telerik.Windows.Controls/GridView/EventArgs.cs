// Stand-in for Telerik UI for WPF, written from the project's callers: the grid's event argument
// types, with the members the project's handlers read and set.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using Telerik.Windows.Controls.GridView;

namespace Telerik.Windows.Controls
{
    public class SelectionChangeEventArgs : EventArgs
    {
        internal SelectionChangeEventArgs(IList addedItems, IList removedItems)
        {
            AddedItems = addedItems;
            RemovedItems = removedItems;
        }

        public IList AddedItems { get; }

        public IList RemovedItems { get; }
    }

    public class GridViewDeletingEventArgs : EventArgs
    {
        internal GridViewDeletingEventArgs(IEnumerable<object> items)
        {
            Items = items;
        }

        public IEnumerable<object> Items { get; }

        public bool Cancel { get; set; }
    }

    public class GridViewDeletedEventArgs : EventArgs
    {
        internal GridViewDeletedEventArgs(IEnumerable<object> items)
        {
            Items = items;
        }

        public IEnumerable<object> Items { get; }
    }

    /// <summary>
    /// This stub has no Cancel, so a BeginningEdit handler cannot stop the edit, unlike Telerik's
    /// arguments, which carry Cancel and the Row.
    /// </summary>
    public class GridViewBeginningEditRoutedEventArgs : RoutedEventArgs
    {
        internal GridViewBeginningEditRoutedEventArgs(GridViewCell cell)
        {
            Cell = cell;
        }

        public GridViewCell Cell { get; }
    }

    /// <summary>
    /// Only Cell and NewData are kept here, while Telerik's arguments also give OldData and the
    /// edit action.
    /// </summary>
    public class GridViewCellEditEndedEventArgs : EventArgs
    {
        internal GridViewCellEditEndedEventArgs(GridViewCell cell, object newData)
        {
            Cell = cell;
            NewData = newData;
        }

        public GridViewCell Cell { get; }

        public object NewData { get; }
    }

    public class GridViewCellValidatingEventArgs : EventArgs
    {
        internal GridViewCellValidatingEventArgs(GridViewCell cell, object newValue)
        {
            Cell = cell;
            Row = cell.Row;
            NewValue = newValue;
        }

        public GridViewCell Cell { get; }

        public GridViewRow Row { get; }

        public object NewValue { get; }

        public bool IsValid { get; set; } = true;

        public string ErrorMessage { get; set; }
    }

    public class GridViewRowValidatingEventArgs : EventArgs
    {
        internal GridViewRowValidatingEventArgs(GridViewRow row)
        {
            Row = row;
        }

        public GridViewRow Row { get; }

        public bool IsValid { get; set; } = true;

        public IList<GridViewCellValidationResult> ValidationResults { get; } = new List<GridViewCellValidationResult>();
    }

    public class GridViewCellValidationResult
    {
        public string PropertyName { get; set; }

        public string ErrorMessage { get; set; }
    }

    /// <summary>
    /// Raised for each exported cell; a handler may set the cell's Excel number format.
    /// </summary>
    public class GridViewElementExportingToDocumentEventArgs : EventArgs
    {
        internal GridViewElementExportingToDocumentEventArgs(object value, GridViewColumn column)
        {
            Value = value;
            Column = column;
        }

        public object Value { get; }

        public GridViewColumn Column { get; }

        /// <summary>
        /// An Excel number format code such as "#,##0"; null keeps the column's own format.
        /// </summary>
        public string NumberFormat { get; set; }
    }

    /// <summary>
    /// Empty in this stub, while Telerik's arguments name the Column and its original and new
    /// widths.
    /// </summary>
    public class ColumnWidthChangedEventArgs : EventArgs
    {
        internal ColumnWidthChangedEventArgs()
        {
        }
    }

    /// <summary>
    /// Empty in this stub, while Telerik's Sorted arguments name the sorted Column.
    /// </summary>
    public class GridViewSortedEventArgs : EventArgs
    {
        internal GridViewSortedEventArgs()
        {
        }
    }

    public class GridViewFilteredEventArgs : EventArgs
    {
        internal GridViewFilteredEventArgs()
        {
        }
    }
}

namespace Telerik.Windows.Controls.GridView
{
    public class GridViewAddingNewEventArgs : EventArgs
    {
        internal GridViewAddingNewEventArgs(GridViewDataControl owner)
        {
            OwnerGridViewItemsControl = owner;
        }

        public GridViewDataControl OwnerGridViewItemsControl { get; }

        /// <summary>
        /// The item to add; when left null the grid makes one of its items' type.
        /// </summary>
        public object NewObject { get; set; }
    }

    public class GridViewRowDetailsEventArgs : EventArgs
    {
        internal GridViewRowDetailsEventArgs(FrameworkElement detailsElement)
        {
            DetailsElement = detailsElement;
        }

        public FrameworkElement DetailsElement { get; }
    }

    public class RowCancelEventArgs : EventArgs
    {
        internal RowCancelEventArgs(GridViewRow row)
        {
            Row = row;
        }

        public System.Windows.Controls.Control Row { get; }

        public bool Cancel { get; set; }
    }

    public class GroupRowEventArgs : EventArgs
    {
        internal GroupRowEventArgs(GroupHeaderRow row)
        {
            Row = row;
        }

        public System.Windows.Controls.Control Row { get; }
    }

    public class GridViewFilteringEventArgs : EventArgs
    {
        internal GridViewFilteringEventArgs()
        {
        }
    }

    public enum GridViewNewRowPosition
    {
        Top,
        Bottom
    }

    /// <summary>
    /// Sorts a grid by Column in SortDirection.
    /// </summary>
    public class ColumnSortDescriptor
    {
        public GridViewColumn Column { get; set; }

        public System.ComponentModel.ListSortDirection SortDirection { get; set; }
    }
}
