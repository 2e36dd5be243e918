// Stand-in for DevExpress WPF, written from the project's callers: builds the WPF visuals of a
// RibbonPage (a TabItem holding one GroupBox per group, each with a ToolBarControl of the group's
// items). Internal: used by PdfViewerControl.
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using DevExpress.Xpf.Bars;

namespace DevExpress.Xpf.Ribbon
{
    internal static class RibbonView
    {
        private static readonly BooleanToVisibilityConverter VisibilityConverter = new BooleanToVisibilityConverter();

        /// <summary>
        /// A tab for the page that follows later changes to its groups and to IsVisible. The page
        /// is kept in the tab's Tag.
        /// </summary>
        public static TabItem CreateTab(RibbonPage page)
        {
            var panel = new StackPanel { Orientation = Orientation.Horizontal };
            var tab = new TabItem { Header = page.Caption, Content = panel, Tag = page };
            tab.SetBinding(UIElement.VisibilityProperty, new Binding(nameof(RibbonPage.IsVisible)) { Source = page, Converter = VisibilityConverter });

            void Fill()
            {
                panel.Children.Clear();
                foreach (RibbonPageGroup group in page.Groups)
                {
                    var items = new ToolBarControl { ItemsSource = group.Items };
                    panel.Children.Add(new GroupBox { Header = group.Caption, Content = items, Margin = new Thickness(2) });
                }
            }

            NotifyCollectionChangedEventHandler changed = (sender, e) => Fill();
            page.Groups.CollectionChanged += changed;
            tab.Unloaded += (sender, e) => page.Groups.CollectionChanged -= changed;
            tab.Loaded += (sender, e) =>
            {
                page.Groups.CollectionChanged -= changed;
                page.Groups.CollectionChanged += changed;
                Fill();
            };
            Fill();
            return tab;
        }
    }
}
