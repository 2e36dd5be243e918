/*
 * Gates a letters page that lists access-level data. Navigation into it is cancelled when
 * `User.CheckPermissionOfShowingLetters(1, true)` fails. On every arrival the grid's filters are
 * cleared and the view model reloads its data; the load button reloads without touching the
 * filters.
 */
using Salary.Classes;
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace Salary.Pages.Letters
{
    /// <summary>
    /// Interaction logic for AccessLevel.xaml
    /// </summary>
    public partial class AccessLevel : UserControl, IPageContent
    {
        public AccessLevel()
        {
            InitializeComponent();
        }
        public void OnNavigatingTo(CancelEventArgs e)
        {
            if (!User.CheckPermissionOfShowingLetters(1, true))
            {
                e.Cancel = true;
                return;
            }
        }

        public async Task OnNavigatedTo()
        {
            DatabaseOperator.ClearAllFilters(grid);
            await ViewModel.FillData();
        }

        public void OnNavigatingFrom(CancelEventArgs e)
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
