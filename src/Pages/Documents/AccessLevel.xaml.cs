/*
 * Shows the document access-level list to users who pass the letter-viewing permission check at
 * level 1. On each arrival the grid's filters are cleared and the view model reloads, and the load
 * button reloads on demand.
 */
using Salary.ViewModels.Documents;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace Salary.Pages.Documents
{
    public partial class AccessLevel : IPageContent
    {
        public AccessLevel()
        {
            InitializeComponent();
        }
        public void OnNavigatingTo(System.ComponentModel.CancelEventArgs e)
        {
            // Cancelling the navigation keeps the user on the current page when the level-1 check
            // fails.
            if (!Classes.User.CheckPermissionOfShowingLetters(1))
            {
                e.Cancel = true;
            }
        }

        public async Task OnNavigatedTo()
        {
            // Filters are cleared before the reload so stale filter criteria don't hide freshly
            // loaded rows.
            Classes.DatabaseOperator.ClearAllFilters(grid);
            await ViewModel.FillData();
        }

        public void OnNavigatingFrom(System.ComponentModel.CancelEventArgs e)
        {
        }
        public void OnNavigatedFrom()
        {
        }
        private async void BtnLoad_Click(object sender, RoutedEventArgs e)
        {
            await ViewModel.FillData();
        }
    }
}
