// Stand-in for FirstFloor ModernUI: ModernDialog, written from the project's callers; a WPF Window
// that shows its Content above a row of buttons, and ShowMessage, a small message dialog built
// on it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace FirstFloor.ModernUI.Windows.Controls
{
    /// <summary>
    /// A dialog window: its Content above the Buttons (by default only OkButton). OkButton sets
    /// DialogResult to true and CancelButton to false, which closes a dialog shown with
    /// ShowDialog; a dialog shown with Show is simply closed.
    /// </summary>
    public class ModernDialog : Window
    {
        private static readonly DependencyProperty ButtonsProperty = DependencyProperty.Register(
            nameof(Buttons), typeof(IEnumerable<Button>), typeof(ModernDialog));

        private static readonly ControlTemplate DialogTemplate = CreateTemplate();

        private MessageBoxResult messageResult = MessageBoxResult.None;

        public ModernDialog()
        {
            Template = DialogTemplate;
            SizeToContent = SizeToContent.WidthAndHeight;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            OkButton = CreateButton("OK", MessageBoxResult.OK, true, false);
            CancelButton = CreateButton("Cancel", MessageBoxResult.Cancel, false, true);
            Buttons = new[] { OkButton };
        }

        public Button OkButton { get; }

        public Button CancelButton { get; }

        /// <summary>
        /// The buttons shown in a row under the content, in this order.
        /// </summary>
        public IEnumerable<Button> Buttons
        {
            get { return (IEnumerable<Button>)GetValue(ButtonsProperty); }
            set { SetValue(ButtonsProperty, value); }
        }

        /// <summary>
        /// Shows text in a modal dialog titled title, with the buttons that button names, and
        /// returns the one pressed (None when the dialog is closed without a button). The active
        /// window of the application, if any, owns the dialog.
        /// </summary>
        public static MessageBoxResult ShowMessage(string text, string title, MessageBoxButton button)
        {
            var dialog = new ModernDialog
            {
                Title = title,
                Content = new TextBlock
                {
                    Text = text,
                    TextWrapping = TextWrapping.Wrap,
                    MaxWidth = 480,
                    MinWidth = 200
                },
                ResizeMode = ResizeMode.NoResize,
                ShowInTaskbar = false
            };

            var owner = Application.Current?.Windows.OfType<Window>().FirstOrDefault(w => w.IsActive);
            if (owner != null)
            {
                dialog.Owner = owner;
                dialog.FlowDirection = owner.FlowDirection;
                dialog.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }

            switch (button)
            {
                case MessageBoxButton.OK:
                    dialog.Buttons = new[] { dialog.OkButton };
                    break;
                case MessageBoxButton.OKCancel:
                    dialog.Buttons = new[] { dialog.OkButton, dialog.CancelButton };
                    break;
                case MessageBoxButton.YesNo:
                    dialog.Buttons = new[]
                    {
                        dialog.CreateButton("Yes", MessageBoxResult.Yes, true, false),
                        dialog.CreateButton("No", MessageBoxResult.No, false, false)
                    };
                    break;
                case MessageBoxButton.YesNoCancel:
                    dialog.Buttons = new[]
                    {
                        dialog.CreateButton("Yes", MessageBoxResult.Yes, true, false),
                        dialog.CreateButton("No", MessageBoxResult.No, false, false),
                        dialog.CancelButton
                    };
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(button));
            }

            dialog.ShowDialog();
            return dialog.messageResult;
        }

        private Button CreateButton(string content, MessageBoxResult result, bool isDefault, bool isCancel)
        {
            var button = new Button
            {
                Content = content,
                IsDefault = isDefault,
                IsCancel = isCancel,
                MinWidth = 80,
                Margin = new Thickness(4, 0, 0, 0)
            };
            button.Click += (sender, e) =>
            {
                messageResult = result;
                CloseWith(result == MessageBoxResult.OK || result == MessageBoxResult.Yes);
            };
            return button;
        }

        private void CloseWith(bool dialogResult)
        {
            try
            {
                // Closes the window when it was shown with ShowDialog.
                DialogResult = dialogResult;
            }
            catch (InvalidOperationException)
            {
                // Shown with Show: there is no dialog result to give.
                Close();
            }
        }

        /// <summary>
        /// Border > AdornerDecorator > DockPanel: the buttons docked at the bottom, right-aligned,
        /// and the content filling the rest.
        /// </summary>
        private static ControlTemplate CreateTemplate()
        {
            var buttonsPanel = new FrameworkElementFactory(typeof(StackPanel));
            buttonsPanel.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);

            var buttons = new FrameworkElementFactory(typeof(ItemsControl));
            buttons.SetValue(DockPanel.DockProperty, Dock.Bottom);
            buttons.SetValue(FrameworkElement.HorizontalAlignmentProperty, HorizontalAlignment.Right);
            buttons.SetValue(FrameworkElement.MarginProperty, new Thickness(0, 12, 0, 0));
            buttons.SetValue(ItemsControl.ItemsPanelProperty, new ItemsPanelTemplate(buttonsPanel));
            buttons.SetValue(ItemsControl.ItemsSourceProperty, new TemplateBindingExtension(ButtonsProperty));

            var content = new FrameworkElementFactory(typeof(ContentPresenter));

            var dock = new FrameworkElementFactory(typeof(DockPanel));
            dock.SetValue(FrameworkElement.MarginProperty, new Thickness(16));
            dock.SetValue(DockPanel.LastChildFillProperty, true);
            dock.AppendChild(buttons);
            dock.AppendChild(content);

            var adorner = new FrameworkElementFactory(typeof(AdornerDecorator));
            adorner.AppendChild(dock);

            var border = new FrameworkElementFactory(typeof(Border));
            border.SetValue(Border.BackgroundProperty, new TemplateBindingExtension(BackgroundProperty));
            border.AppendChild(adorner);

            return new ControlTemplate(typeof(ModernDialog)) { VisualTree = border };
        }
    }
}
