// Stand-in for Telerik UI for WPF, written from the project's callers: finding elements of a type
// below or above an element in the visual tree.
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace Telerik.Windows.Controls
{
    public static class ChildrenOfTypeExtensions
    {
        /// <summary>
        /// All visual descendants of the given type, nearest first.
        /// </summary>
        public static IEnumerable<T> ChildrenOfType<T>(this DependencyObject element)
            where T : DependencyObject
        {
            var queue = new Queue<DependencyObject>();
            queue.Enqueue(element);
            while (queue.Count > 0)
            {
                DependencyObject current = queue.Dequeue();
                if (!(current is Visual) && !(current is System.Windows.Media.Media3D.Visual3D))
                {
                    continue;
                }
                int count = VisualTreeHelper.GetChildrenCount(current);
                for (int i = 0; i < count; i++)
                {
                    DependencyObject child = VisualTreeHelper.GetChild(current, i);
                    if (child is T match)
                    {
                        yield return match;
                    }
                    queue.Enqueue(child);
                }
            }
        }
    }

    public static class ParentOfTypeExtensions
    {
        /// <summary>
        /// The nearest ancestor of the given type, through the visual tree (or the logical tree
        /// where there is no visual parent); null if there is none.
        /// </summary>
        public static T ParentOfType<T>(this DependencyObject element)
            where T : DependencyObject
        {
            DependencyObject current = element == null ? null : Parent(element);
            while (current != null)
            {
                if (current is T match)
                {
                    return match;
                }
                current = Parent(current);
            }
            return null;
        }

        internal static DependencyObject Parent(DependencyObject element)
        {
            DependencyObject parent = element is Visual || element is System.Windows.Media.Media3D.Visual3D
                ? VisualTreeHelper.GetParent(element)
                : null;
            return parent ?? LogicalTreeHelper.GetParent(element);
        }
    }
}
