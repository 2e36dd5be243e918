// Stand-in for FirstFloor ModernUI: ModernButton, written from the project's callers; a WPF
// Button that can show an icon (IconData) and a caption (Text) instead of a Content.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Shapes;

namespace FirstFloor.ModernUI.Windows.Controls
{
    /// <summary>
    /// A Button. When the project gives IconData and/or Text and no Content, the button's Content
    /// becomes a row of the icon (a Path filled with the button's Foreground) and the caption.
    /// A Content given by the project is left as it is.
    /// </summary>
    public class ModernButton : Button
    {
        private Geometry iconData;
        private string text;
        private StackPanel iconContent;

        public Geometry IconData
        {
            get { return iconData; }
            set
            {
                iconData = value;
                UpdateIconContent();
            }
        }

        public string Text
        {
            get { return text; }
            set
            {
                text = value;
                UpdateIconContent();
            }
        }

        private void UpdateIconContent()
        {
            if (Content != null && !ReferenceEquals(Content, iconContent))
            {
                return;
            }

            iconContent = new StackPanel { Orientation = Orientation.Horizontal };
            if (iconData != null)
            {
                var icon = new Path
                {
                    Data = iconData,
                    Stretch = Stretch.Uniform,
                    Width = 16,
                    Height = 16,
                    Margin = new Thickness(0, 0, 6, 0),
                    VerticalAlignment = VerticalAlignment.Center
                };
                icon.SetBinding(Shape.FillProperty, new Binding(nameof(Foreground)) { Source = this });
                iconContent.Children.Add(icon);
            }

            if (!string.IsNullOrEmpty(text))
            {
                iconContent.Children.Add(new TextBlock { Text = text, VerticalAlignment = VerticalAlignment.Center });
            }

            Content = iconContent;
        }
    }
}
