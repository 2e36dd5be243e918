/*
 * Contract for navigation hooks. The two Navigating hooks take CancelEventArgs. OnNavigatedTo
 * returns a Task, so callers can await it.
 */
using System.ComponentModel;
using System.Threading.Tasks;

namespace Salary
{
    public interface IPageContent
    {
        void OnNavigatedFrom();
        Task OnNavigatedTo();
        void OnNavigatingFrom(CancelEventArgs e);
        void OnNavigatingTo(CancelEventArgs e);
    }
}
