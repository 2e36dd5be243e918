// Stand-in for FirstFloor ModernUI: IContent, written from the project's callers; the navigation
// hooks a page implements, each taking the event data of its step.
using FirstFloor.ModernUI.Windows.Navigation;

namespace FirstFloor.ModernUI.Windows
{
    /// <summary>
    /// Navigation hooks of a page. OnNavigatingFrom can stop leaving the page by setting Cancel.
    /// </summary>
    public interface IContent
    {
        void OnFragmentNavigation(FragmentNavigationEventArgs e);

        void OnNavigatedFrom(NavigationEventArgs e);

        void OnNavigatedTo(NavigationEventArgs e);

        void OnNavigatingFrom(NavigatingCancelEventArgs e);
    }
}
