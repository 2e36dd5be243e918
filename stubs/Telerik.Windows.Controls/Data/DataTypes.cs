// Stand-in for Telerik UI for WPF (Telerik.Windows.Data), written from the project's callers:
// filter and group descriptors a grid applies to its rows, the group handle, and an observable
// collection type.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Telerik.Windows.Data
{
    public enum FilterOperator
    {
        Contains
    }

    /// <summary>
    /// Keeps the rows whose Member value satisfies Operator against Value.
    /// </summary>
    public class FilterDescriptor
    {
        public string Member { get; set; }

        public FilterOperator Operator { get; set; }

        public object Value { get; set; }

        internal bool Matches(object item)
        {
            return FilterText.Matches(Operator, MemberPath.GetValue(item, Member), Value);
        }
    }

    /// <summary>
    /// A grid's FilterDescriptors.
    /// </summary>
    public class FilterDescriptorCollection : ObservableCollection<FilterDescriptor>
    {
        public void RemoveRange(IEnumerable<FilterDescriptor> descriptors)
        {
            foreach (FilterDescriptor descriptor in descriptors.ToList())
            {
                Remove(descriptor);
            }
        }
    }

    /// <summary>
    /// Groups a grid's rows by the value of PropertyName.
    /// </summary>
    public class PropertyGroupDescriptor
    {
        public string PropertyName { get; set; }
    }

    /// <summary>
    /// One group of rows in a grouped grid.
    /// </summary>
    public interface IGroup
    {
    }

    public class RadObservableCollection<T> : ObservableCollection<T>
    {
    }

    /// <summary>
    /// Reads a dotted property path off an object by reflection; an empty path is the object.
    /// </summary>
    internal static class MemberPath
    {
        internal static object GetValue(object item, string path)
        {
            if (item == null)
            {
                return null;
            }
            if (string.IsNullOrEmpty(path) || path == ".")
            {
                return item;
            }

            object value = item;
            foreach (string name in path.Split('.'))
            {
                if (value == null)
                {
                    return null;
                }
                var property = value.GetType().GetProperty(name);
                if (property == null)
                {
                    return null;
                }
                value = property.GetValue(value);
            }
            return value;
        }
    }

    internal static class FilterText
    {
        internal static bool Matches(FilterOperator op, object value, object filter)
        {
            string wanted = filter?.ToString();
            if (string.IsNullOrEmpty(wanted))
            {
                return true;
            }
            string text = value?.ToString() ?? string.Empty;
            return text.IndexOf(wanted, System.StringComparison.CurrentCultureIgnoreCase) >= 0;
        }
    }
}
