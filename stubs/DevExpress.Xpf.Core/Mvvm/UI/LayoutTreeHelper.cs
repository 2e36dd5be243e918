// Stand-in for DevExpress WPF: LayoutTreeHelper, written from the project's callers; walks the
// WPF visual tree below an element.
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace DevExpress.Mvvm.UI
{
    public static class LayoutTreeHelper
    {
        /// <summary>
        /// Every visual below the element, depth first (children before their siblings' children).
        /// Only elements already in the visual tree are found, so a control whose template has not
        /// been applied yet yields nothing.
        /// </summary>
        public static IEnumerable<DependencyObject> GetVisualChildren(DependencyObject parent)
        {
            if (!(parent is Visual || parent is System.Windows.Media.Media3D.Visual3D))
            {
                yield break;
            }
            int count = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < count; i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                yield return child;
                foreach (DependencyObject descendant in GetVisualChildren(child))
                {
                    yield return descendant;
                }
            }
        }
    }
}
