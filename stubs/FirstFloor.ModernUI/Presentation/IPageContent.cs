// Stand-in for FirstFloor ModernUI: IPageContent, written from the project's callers; the
// navigation hooks a page implements.
using System.ComponentModel;
using System.Threading.Tasks;

namespace FirstFloor.ModernUI.Presentation
{
    /// <summary>
    /// Navigation hooks of a page. Setting Cancel in one of the "ing" methods stops the navigation.
    /// </summary>
    public interface IPageContent
    {
        void OnNavigatedFrom();

        Task OnNavigatedTo();

        void OnNavigatingFrom(CancelEventArgs e);

        void OnNavigatingTo(CancelEventArgs e);
    }
}
