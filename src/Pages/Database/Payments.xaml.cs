/*
 * Lists payments from its view model and sorts them by Date, newest first, after every load. Its
 * buttons open a payment's receipt link or copy a shortened form of it to the clipboard. Leaving
 * the page asks for confirmation when the view model's context has unsaved changes, and
 * DatabaseOperator.NavigationParameter is cleared once the page is left.
 */
using FirstFloor.ModernUI.Presentation;
using FirstFloor.ModernUI.Windows.Controls;
using FirstFloor.ModernUI.Windows.Navigation;
using Salary.Classes;
using Salary.ViewModels.Database;
using System;
using System.Threading.Tasks;
using System.Windows;
using Button = System.Windows.Controls.Button;

namespace Salary.Pages.Database
{
    public partial class Payments : System.Windows.Controls.UserControl, IPageContent
    {
        #region Core

        public Payments()
        {
            InitializeComponent();
        }

        public void OnNavigatingTo(System.ComponentModel.CancelEventArgs e)
        {

        }

        public async Task OnNavigatedTo()
        {
           // Filters are cleared and the descending Date sort is applied again after each reload,
           // so the newest payments come first.
           await ViewModel.FillData();
           Classes.DatabaseOperator.ClearAllFilters(grid);
           grid.Columns["Date"].SortingState = Telerik.Windows.Controls.SortingState.Descending;
        }

        public void OnNavigatingFrom(System.ComponentModel.CancelEventArgs e)
        {
           // Cancels navigation only when there are tracked changes and the user answers No; with
           // no changes there is no prompt.
           if (ViewModel.DataBase.ChangeTracker.HasChanges() && ModernDialog.ShowMessage("تغییرات ذخیره نشده است. آیا مایل به خروج هستید؟", "", MessageBoxButton.YesNo) == MessageBoxResult.No)
           {
              e.Cancel = true;
           }
        }

        public void OnNavigatedFrom()
        {
            Classes.DatabaseOperator.NavigationParameter = null;
        }

        #endregion

        #region Events

        private async void BtnLoad_OnClick(object sender, RoutedEventArgs e)
        {
            await ViewModel.FillData();
            grid.Columns["Date"].SortingState = Telerik.Windows.Controls.SortingState.Descending;
        }

        private void BtnReLoadOneSMS_Click(object sender, RoutedEventArgs e)
        {
        }

        private void BtnCopy_OnClick(object sender, RoutedEventArgs e)
        {
        }

        private async void BtnReciept_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.Waiting = true;
            Button b = sender as Button;
            // The grid binds CommandParameter to the payment's RefID, so the receipt link is built
            // as PaymentShowLink + "/" + RefID.
            string id = b.CommandParameter.ToString();
            // Process.Start runs on the UI thread through Dispatcher.Invoke; an exception from it
            // comes back through Invoke into the catch below. Waiting is cleared before the link
            // is opened.
            await Task.Run(() =>
            {
                try
                {
                    Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        ViewModel.Waiting = false;
                        System.Diagnostics.Process.Start(Salary.Properties.Settings.Default.PaymentShowLink + "/" + id);
                    }));
                }
                catch (Exception ex)
                {
                    Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        Alert.Show(ex.Message, "مشاهده رسید پرداخت", this);
                        ViewModel.Waiting = false;
                    }));
                }
            });
        }

        private async void BtnRecieptCopy_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.Waiting = true;
            // The button's id is read on the UI thread, and the link is shortened by UrlShortener
            // off it. The shortened text is then copied to the clipboard back on the UI thread.
            // Any failure along the way shows an alert and clears Waiting.
            await Task.Run(async () =>
            {
                try
                {
                    string id = string.Empty;
                    Application.Current.Dispatcher.Invoke(new Action(() =>
                    {

                        Button b = sender as Button;
                        id = b.CommandParameter.ToString();
                    }));
                    string text = await UrlShortener.ShortenIt(Salary.Properties.Settings.Default.PaymentShowLink + "/" + id);
                    Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        MyClipboard.SetText(text);
                        ViewModel.Waiting = false;
                    }));
                }
                catch (Exception ex)
                {
                    Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        Alert.Show(ex.Message, "کپی آدرس پرداخت", this);
                        ViewModel.Waiting = false;
                    }));
                }
            });
        }

        #endregion
    }
}
