// Stand-in for DevExpress WPF: ThemedMessageBox and ThemedMessageBoxParameters, written from the
// project's callers; shows a WPF MessageBox and returns the button the user pressed.
using System.Windows;

namespace DevExpress.Xpf.Core
{
    public static class ThemedMessageBox
    {
        /// <summary>
        /// Shows text under caption with the given buttons, default button, and the image and
        /// options of parameters.
        /// </summary>
        public static MessageBoxResult Show(string caption, string text, MessageBoxButton button, MessageBoxResult defaultButton, ThemedMessageBoxParameters parameters)
        {
            MessageBoxImage image = parameters?.Image ?? MessageBoxImage.None;
            MessageBoxOptions options = parameters?.Options ?? MessageBoxOptions.None;
            return MessageBox.Show(text, caption, button, image, defaultButton, options);
        }
    }

    public class ThemedMessageBoxParameters
    {
        /// <summary>
        /// The callers pass false for the second argument and show nothing of its meaning; the
        /// stand-in ignores it.
        /// </summary>
        public ThemedMessageBoxParameters(MessageBoxImage image, bool unusedFlag)
        {
            Image = image;
        }

        internal MessageBoxImage Image { get; }

        public MessageBoxOptions Options { get; set; }

        /// <summary>
        /// Kept only: a WPF MessageBox is always shown activated.
        /// </summary>
        public bool ShowActivated { get; set; }
    }
}
