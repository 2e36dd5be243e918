// Stand-in for FirstFloor ModernUI: LinkCommands, written from the project's callers; the routed
// command that asks for navigation to a link given as its parameter.
using System.Windows.Input;

namespace FirstFloor.ModernUI.Windows.Navigation
{
    /// <summary>
    /// NavigateLink is a plain routed command: it does something only where a CommandBinding for
    /// it handles the link (the parameter, e.g. "/Pages/Database/Customers.xaml").
    /// </summary>
    public static class LinkCommands
    {
        public static RoutedUICommand NavigateLink { get; } =
            new RoutedUICommand("Navigate link", "NavigateLink", typeof(LinkCommands));
    }
}
