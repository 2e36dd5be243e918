// Stand-in for DevExpress WPF: BarButtonItem, written from the project's callers; a command item
// of a toolbar or ribbon group. It is not a visual itself: ToolBarControl shows it as a WPF
// Button, and a click on that button raises ItemClick.
using System;
using System.Windows;
using System.Windows.Media;

namespace DevExpress.Xpf.Bars
{
    public class BarButtonItem : FrameworkContentElement
    {
        public static readonly DependencyProperty ContentProperty = DependencyProperty.Register(
            nameof(Content), typeof(object), typeof(BarButtonItem), new PropertyMetadata(null));

        public static readonly DependencyProperty LargeGlyphProperty = DependencyProperty.Register(
            nameof(LargeGlyph), typeof(ImageSource), typeof(BarButtonItem), new PropertyMetadata(null));

        public static readonly DependencyProperty PaddingProperty = DependencyProperty.Register(
            nameof(Padding), typeof(Thickness), typeof(BarButtonItem), new PropertyMetadata(default(Thickness)));

        public event EventHandler<ItemClickEventArgs> ItemClick;

        /// <summary>
        /// The caption shown on the button.
        /// </summary>
        public object Content
        {
            get { return GetValue(ContentProperty); }
            set { SetValue(ContentProperty, value); }
        }

        /// <summary>
        /// The picture shown above the caption; none when null.
        /// </summary>
        public ImageSource LargeGlyph
        {
            get { return (ImageSource)GetValue(LargeGlyphProperty); }
            set { SetValue(LargeGlyphProperty, value); }
        }

        public Thickness Padding
        {
            get { return (Thickness)GetValue(PaddingProperty); }
            set { SetValue(PaddingProperty, value); }
        }

        internal void RaiseItemClick()
        {
            if (IsEnabled)
            {
                ItemClick?.Invoke(this, new ItemClickEventArgs());
            }
        }
    }
}
