// Stand-in for DevExpress WPF: ToolBarControl, written from the project's callers; a WPF ToolBar
// that shows each BarButtonItem as a toolbar Button (glyph above caption) whose click raises the
// item's ItemClick.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace DevExpress.Xpf.Bars
{
    /// <summary>
    /// Derives from the WPF ToolBar, unlike the DevExpress ToolBarControl, so overflow and keyboard
    /// handling are WPF's.
    /// </summary>
    public class ToolBarControl : ToolBar
    {
        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return !(item is BarButtonItem) && base.IsItemItsOwnContainerOverride(item);
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new Button();
        }

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            var button = element as Button;
            var barItem = item as BarButtonItem;
            if (button == null || barItem == null)
            {
                base.PrepareContainerForItemOverride(element, item);
                return;
            }

            button.SetResourceReference(StyleProperty, ButtonStyleKey);
            button.SetBinding(IsEnabledProperty, new Binding(nameof(BarButtonItem.IsEnabled)) { Source = barItem });
            button.SetBinding(PaddingProperty, new Binding(nameof(BarButtonItem.Padding)) { Source = barItem });

            var glyph = new Image { MaxWidth = 32, MaxHeight = 32, Stretch = System.Windows.Media.Stretch.Uniform };
            glyph.SetBinding(Image.SourceProperty, new Binding(nameof(BarButtonItem.LargeGlyph)) { Source = barItem });
            var caption = new ContentPresenter { HorizontalAlignment = HorizontalAlignment.Center };
            caption.SetBinding(ContentPresenter.ContentProperty, new Binding(nameof(BarButtonItem.Content)) { Source = barItem });
            var panel = new StackPanel();
            panel.Children.Add(glyph);
            panel.Children.Add(caption);
            button.Content = panel;

            button.Click += (sender, e) => barItem.RaiseItemClick();
        }
    }
}
