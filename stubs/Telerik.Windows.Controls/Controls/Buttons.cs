// Stand-in for Telerik UI for WPF, written from the project's callers: buttons on WPF's Button,
// ToggleButton and RadioButton; the switch shows CheckedContent or UncheckedContent, the drop-down
// button opens DropDownContent in a popup.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace Telerik.Windows.Controls
{
    public class RadButton : Button
    {
    }

    public class RadToggleButton : ToggleButton
    {
    }

    public class RadRadioButton : RadioButton
    {
    }

    /// <summary>
    /// A toggle button whose content follows its state.
    /// </summary>
    public class RadToggleSwitchButton : ToggleButton
    {
        private object checkedContent;
        private object uncheckedContent;

        public object CheckedContent
        {
            get
            {
                return checkedContent;
            }
            set
            {
                checkedContent = value;
                UpdateContent();
            }
        }

        public object UncheckedContent
        {
            get
            {
                return uncheckedContent;
            }
            set
            {
                uncheckedContent = value;
                UpdateContent();
            }
        }

        protected override void OnChecked(RoutedEventArgs e)
        {
            UpdateContent();
            base.OnChecked(e);
        }

        protected override void OnUnchecked(RoutedEventArgs e)
        {
            UpdateContent();
            base.OnUnchecked(e);
        }

        private void UpdateContent()
        {
            Content = IsChecked == true ? CheckedContent : UncheckedContent;
        }
    }

    /// <summary>
    /// A button that opens DropDownContent below itself when clicked.
    /// </summary>
    public class RadDropDownButton : Button
    {
        private readonly Popup popup;

        public RadDropDownButton()
        {
            popup = new Popup
            {
                PlacementTarget = this,
                Placement = PlacementMode.Bottom,
                StaysOpen = false
            };
            popup.SetBinding(DataContextProperty, new Binding(nameof(DataContext)) { Source = this });
        }

        public object DropDownContent { get; set; }

        protected override void OnClick()
        {
            base.OnClick();
            if (popup.Child == null)
            {
                var frame = new Border
                {
                    Background = SystemColors.WindowBrush,
                    BorderBrush = SystemColors.ActiveBorderBrush,
                    BorderThickness = new Thickness(1),
                    Child = DropDownContent as UIElement ?? new ContentPresenter { Content = DropDownContent }
                };
                // A click on a button inside the drop-down closes it.
                frame.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler((s, e) => popup.IsOpen = false));
                popup.Child = frame;
            }
            popup.IsOpen = !popup.IsOpen;
        }
    }
}
