// Stand-in for Telerik UI for WPF, written from the project's callers: a column's filter (a set of
// allowed values and a field condition), the search panel's view model, and the search command.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls.GridView
{
    /// <summary>
    /// A column's filter: a row passes when its value is one of DistinctFilter's values (if any)
    /// and satisfies FieldFilter.Filter1 (if it has a value).
    /// </summary>
    public class ColumnFilterDescriptor
    {
        internal ColumnFilterDescriptor(Action changed)
        {
            DistinctFilter = new DistinctValuesFilterDescriptor(changed);
            FieldFilter = new FieldFilterDescriptor(changed);
        }

        public DistinctValuesFilterDescriptor DistinctFilter { get; }

        public FieldFilterDescriptor FieldFilter { get; }

        internal bool IsActive => DistinctFilter.IsActive || FieldFilter.Filter1.IsActive;

        internal bool Matches(object value)
        {
            return DistinctFilter.Matches(value) && FieldFilter.Filter1.Matches(value);
        }

        internal void Clear()
        {
            DistinctFilter.Clear();
            FieldFilter.Filter1.Clear();
        }
    }

    public class DistinctValuesFilterDescriptor
    {
        private readonly List<object> values = new List<object>();
        private readonly Action changed;

        internal DistinctValuesFilterDescriptor(Action changed)
        {
            this.changed = changed;
        }

        internal bool IsActive => values.Count > 0;

        public void Clear()
        {
            values.Clear();
            changed();
        }

        public void AddDistinctValue(object value)
        {
            if (!values.Contains(value))
            {
                values.Add(value);
                changed();
            }
        }

        public void RemoveDistinctValue(object value)
        {
            if (values.Remove(value))
            {
                changed();
            }
        }

        internal bool Matches(object value)
        {
            return values.Count == 0 || values.Any(v => Equals(v, value));
        }
    }

    public class FieldFilterDescriptor
    {
        internal FieldFilterDescriptor(Action changed)
        {
            Filter1 = new OperatorValueFilterDescriptor(changed);
        }

        public OperatorValueFilterDescriptor Filter1 { get; }
    }

    /// <summary>
    /// A condition Operator against Value; no condition while Value is null or empty.
    /// </summary>
    public class OperatorValueFilterDescriptor
    {
        private readonly Action changed;
        private FilterOperator op;
        private object value;

        internal OperatorValueFilterDescriptor(Action changed)
        {
            this.changed = changed;
        }

        public FilterOperator Operator
        {
            get
            {
                return op;
            }
            set
            {
                op = value;
                changed();
            }
        }

        public object Value
        {
            get
            {
                return value;
            }
            set
            {
                this.value = value;
                changed();
            }
        }

        internal bool IsActive => !string.IsNullOrEmpty(value?.ToString());

        internal bool Matches(object cellValue)
        {
            return !IsActive || FilterText.Matches(op, cellValue, value);
        }

        internal void Clear()
        {
            value = null;
            changed();
        }
    }
}

namespace Telerik.Windows.Controls.GridView.SearchPanel
{
    /// <summary>
    /// The search panel's state: the text rows are searched for.
    /// </summary>
    public class SearchViewModel : INotifyPropertyChanged
    {
        private string searchText;

        internal SearchViewModel()
        {
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public string SearchText
        {
            get
            {
                return searchText;
            }
            set
            {
                if (searchText != value)
                {
                    searchText = value;
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(SearchText)));
                }
            }
        }
    }
}

namespace Telerik.Windows.Controls
{
    public static class RadGridViewCommands
    {
        /// <summary>
        /// Searches the target grid for the text given as parameter, as if typed in its search
        /// panel.
        /// </summary>
        public static RoutedUICommand SearchByText { get; } = new RoutedUICommand("Search", nameof(SearchByText), typeof(RadGridViewCommands));
    }
}
