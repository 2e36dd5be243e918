// Stand-in for DevExpress WPF: SplashScreenManager, written from the project's callers; shows a
// small borderless WPF window bound to a DXSplashScreenViewModel (title, subtitle, status,
// copyright and a progress bar for the fluent splash; status and progress bar for the wait
// indicator), so status updates show while it is open.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using DevExpress.Mvvm;

namespace DevExpress.Xpf.Core
{
    public class SplashScreenManager
    {
        private readonly DXSplashScreenViewModel viewModel;
        private readonly bool waitIndicator;
        private Window window;

        private SplashScreenManager(DXSplashScreenViewModel viewModel, bool waitIndicator)
        {
            this.viewModel = viewModel;
            this.waitIndicator = waitIndicator;
        }

        public static SplashScreenManager CreateFluent(DXSplashScreenViewModel viewModel)
        {
            return new SplashScreenManager(viewModel, false);
        }

        public static SplashScreenManager CreateWaitIndicator(DXSplashScreenViewModel viewModel)
        {
            return new SplashScreenManager(viewModel, true);
        }

        /// <summary>
        /// Opens the splash window centred over the window holding owner (over the screen when
        /// there is none shown); a second call while it is open does nothing.
        /// </summary>
        public void Show(DependencyObject owner)
        {
            if (window != null)
            {
                return;
            }
            window = CreateWindow();
            Window ownerWindow = owner == null ? null : Window.GetWindow(owner);
            if (ownerWindow != null && ownerWindow.IsVisible)
            {
                window.Owner = ownerWindow;
                window.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }
            window.Show();
        }

        /// <summary>
        /// Closes the splash window, from any thread; does nothing when it is not open.
        /// </summary>
        public void Close()
        {
            Window shown = window;
            window = null;
            if (shown != null)
            {
                shown.Dispatcher.Invoke(shown.Close);
            }
        }

        private Window CreateWindow()
        {
            var panel = new StackPanel { Margin = new Thickness(24), MinWidth = 280 };
            if (!waitIndicator)
            {
                var logo = new Image { MaxHeight = 64, HorizontalAlignment = HorizontalAlignment.Left };
                logo.SetBinding(Image.SourceProperty, Bind(nameof(DXSplashScreenViewModel.Logo)));
                panel.Children.Add(logo);
                panel.Children.Add(Text(nameof(DXSplashScreenViewModel.Title), 20));
                panel.Children.Add(Text(nameof(DXSplashScreenViewModel.Subtitle), 14));
            }
            panel.Children.Add(Text(nameof(DXSplashScreenViewModel.Status), 12));
            var progress = new ProgressBar { Height = 6, Margin = new Thickness(0, 12, 0, 0) };
            progress.SetBinding(ProgressBar.IsIndeterminateProperty, Bind(nameof(DXSplashScreenViewModel.IsIndeterminate)));
            panel.Children.Add(progress);
            if (!waitIndicator)
            {
                panel.Children.Add(Text(nameof(DXSplashScreenViewModel.Copyright), 10));
            }

            return new Window
            {
                Content = new Border { BorderBrush = Brushes.Gray, BorderThickness = new Thickness(1), Child = panel },
                WindowStyle = WindowStyle.None,
                ResizeMode = ResizeMode.NoResize,
                SizeToContent = SizeToContent.WidthAndHeight,
                ShowInTaskbar = false,
                ShowActivated = false,
                WindowStartupLocation = WindowStartupLocation.CenterScreen,
            };
        }

        private TextBlock Text(string property, double fontSize)
        {
            var text = new TextBlock { FontSize = fontSize, Margin = new Thickness(0, 4, 0, 0), TextWrapping = TextWrapping.Wrap };
            text.SetBinding(TextBlock.TextProperty, Bind(property));
            return text;
        }

        private Binding Bind(string property)
        {
            return new Binding(property) { Source = viewModel };
        }
    }
}
