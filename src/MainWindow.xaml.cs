using FirstFloor.ModernUI.Windows;
using FirstFloor.ModernUI.Windows.Navigation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace Salary
{
    /// <summary>
    /// Hosts the pages. Each link button carries its page type in Tag; a page is made on its
    /// first visit and reused afterwards.
    /// </summary>
    public partial class MainWindow : Window
    {
        private readonly Dictionary<Type, FrameworkElement> pages = new Dictionary<Type, FrameworkElement>();
        private FrameworkElement currentPage;

        public MainWindow()
        {
            InitializeComponent();
            // The customers page is where work starts. PasswordDialog shows this window before it
            // loads the user's permissions and variables, so the page opens once it has closed.
            var passwordDialog = Application.Current.Windows.OfType<PasswordDialog>().FirstOrDefault();
            if (passwordDialog == null)
                Loaded += async (s, e) => await NavigateTo(typeof(Pages.Database.Customers));
            else
                passwordDialog.Closed += async (s, e) => await NavigateTo(typeof(Pages.Database.Customers));
        }

        /// <summary>
        /// Opens the page of the button at this position in the database group. The caller sets
        /// DatabaseOperator.NavigationParameter first; the page reads it when it loads.
        /// </summary>
        public static Task Navigate(MainWindowButtons button)
        {
            var window = (MainWindow)Application.Current.MainWindow;
            var link = (Button)window.DatabaseGroup.Children[(int)button];
            return window.NavigateTo((Type)link.Tag);
        }

        /// <summary>
        /// The current page may refuse to be left and the new page may refuse to be shown (for
        /// example without permission); otherwise the page is shown and then told it was
        /// navigated to.
        /// </summary>
        public async Task NavigateTo(Type pageType)
        {
            if (!pages.TryGetValue(pageType, out var page))
            {
                page = (FrameworkElement)Activator.CreateInstance(pageType);
                pages[pageType] = page;
            }
            if (page == currentPage)
                return;

            // A few older pages use ModernUI's IContent hooks instead of IPageContent.
            var e = new NavigatingCancelEventArgs();
            (currentPage as IPageContent)?.OnNavigatingFrom(e);
            (currentPage as IContent)?.OnNavigatingFrom(e);
            if (e.Cancel)
                return;
            (page as IPageContent)?.OnNavigatingTo(e);
            if (e.Cancel)
                return;

            var oldPage = currentPage;
            currentPage = page;
            PageHost.Content = page;
            (oldPage as IPageContent)?.OnNavigatedFrom();
            (oldPage as IContent)?.OnNavigatedFrom(new NavigationEventArgs());
            (page as IContent)?.OnNavigatedTo(new NavigationEventArgs());
            if (page is IPageContent content)
                await content.OnNavigatedTo();
        }

        private async void Link_Click(object sender, RoutedEventArgs e)
        {
            if (!(e.OriginalSource is Button link && link.Tag is Type pageType))
                return;
            // A window (such as the users list) opens over the main window instead of in it.
            if (typeof(Window).IsAssignableFrom(pageType))
                ((Window)Activator.CreateInstance(pageType)).ShowDialog();
            else
                await NavigateTo(pageType);
        }
    }
}
