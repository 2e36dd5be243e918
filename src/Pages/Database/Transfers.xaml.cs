/*
 * Page code-behind for a transfers grid bound to a view model whose DataBase context holds the
 * rows. Navigating to the page clears grid filters and reloads the data, and leaving or reloading
 * with pending context changes asks the user to confirm first. Save checks a permission before
 * writing. Per-row buttons open Telerik reports, open a receipt link in the browser, copy a
 * shortened link or open a post-sending page. ViewModel.Waiting is set around each slow step and
 * cleared on the UI thread.
 */
using System;
using System.ComponentModel;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Salary.Classes;
using Salary.Properties;
using Telerik.Windows.Controls.GridView;

namespace Salary.Pages.Database;

public partial class Transfers : IPageContent
{
    public Transfers()
    {
        InitializeComponent();
    }

    public void OnNavigatedFrom()
    {
    }

    public async Task OnNavigatedTo()
    {
        // Filters left from a previous visit are removed. FillData then runs on a thread pool
        // thread, so the UI thread stays free while data loads.
        DatabaseOperator.ClearAllFilters(grid);
        await Task.Run(() => ViewModel.FillData());
    }

    public void OnNavigatingFrom(CancelEventArgs e)
    {
        // Leaving is cancelled only when the context has pending changes and the user answers No.
        // With no changes, no dialog appears.
        if (ViewModel.DataBase.ChangeTracker.HasChanges() &&
            FirstFloor.ModernUI.Windows.Controls.ModernDialog.ShowMessage("تغییرات ذخیره نشده است. آیا مایل به خروج هستید؟", string.Empty, MessageBoxButton.YesNo) ==
            MessageBoxResult.No)
            e.Cancel = true;
    }

    public void OnNavigatingTo(CancelEventArgs e)
    {
    }

    private void BtnLoad_Click(object sender, RoutedEventArgs e)
    {
        if (ViewModel.DataBase.ChangeTracker.HasChanges() &&
            FirstFloor.ModernUI.Windows.Controls.ModernDialog.ShowMessage("تغییرات ذخیره نشده است. آیا مایل به به روزرسانی هستید؟", string.Empty, MessageBoxButton.YesNo) ==
            MessageBoxResult.No)
            return;

        // Unlike OnNavigatedTo, this reload runs on the UI thread. Any unsaved edits are dropped
        // only after the user has agreed.
        ViewModel.FillData();
    }

    private async void btnSave_Click(object sender, RoutedEventArgs e)
    {
        // Nothing is saved unless GetPermission allows ChangeTransfer. Waiting brackets the
        // awaited save.
        if (User.GetPermission(Actions.ChangeTransfer, true))
        {
            ViewModel.Waiting = true;
            await DatabaseOperator.SaveDatabase(ViewModel.DataBase);
            ViewModel.Waiting = false;
        }
    }

    private async void btnBarbari_Click(object sender, RoutedEventArgs e)
    {
        // This button passes the whole transfer as its CommandParameter. The Transfers report is
        // the default, and TransfersPost replaces it only for fkTransferMethod 2 with
        // fkDoor2DoorTransferMethod 1. For example, method 2 with door-to-door method 3 keeps the
        // Transfers report.
        var transfer = (sender as Button).CommandParameter as Salary.Transfers;
        Telerik.Reporting.Report reportDocument = new Salary.Reports.DatabaseReports.Transfers();
        if (transfer.fkTransferMethod == 2 && transfer.fkDoor2DoorTransferMethod == 1)
            reportDocument = new Salary.Reports.DatabaseReports.TransfersPost();

        try
        {
            ViewModel.Waiting = true;
            await DatabaseOperator.ShowTransfer(transfer.Id, reportDocument);
        }
        catch (Exception ex)
        {
            Alert.Show(ex.Message, string.Empty, this);
        }
        finally
        {
            // Runs on success and on failure, so the busy indicator never stays on after the
            // report call.
            ViewModel.Waiting = false;
        }
    }

    private async void btnPost_Click(object sender, RoutedEventArgs e)
    {
        // Here CommandParameter is the transfer id as an int, and the report is always
        // TransfersPost.
        var id = (int)(sender as Button).CommandParameter;
        var report = new Salary.Reports.DatabaseReports.TransfersPost();
        try
        {
            ViewModel.Waiting = true;
            await DatabaseOperator.ShowTransfer(id, report);
        }
        catch (Exception ex)
        {
            Alert.Show(ex.Message, string.Empty, this);
        }
        finally
        {
            ViewModel.Waiting = false;
        }
    }

    private async void btnReciept_Click(object sender, RoutedEventArgs e)
    {
        ViewModel.Waiting = true;
        var button = sender as Button;
        // The id is read on the UI thread before Task.Run, because WPF controls can only be
        // accessed from the thread that owns them.
        var id = button.CommandParameter.ToString();
        await Task.Run(async () =>
        {
            try
            {
                // The encrypted id becomes the last path segment after BarnamehShowLink.
                // Process.Start, run through the dispatcher, opens that address with the system's
                // default handler.
                var url = await Encryptor.Encrypt(id);
                Application.Current.Dispatcher.Invoke(() =>
                {
                    ViewModel.Waiting = false;
                    System.Diagnostics.Process.Start($"{Properties.Settings.Default.BarnamehShowLink}/{url}");
                });
            }
            catch (Exception ex)
            {
                Application.Current.Dispatcher.Invoke(() =>
                {
                    Alert.Show(ex.Message, "مشاهده بارنامه", this);
                    ViewModel.Waiting = false;
                });
            }
        });
    }

    private async void btnRecieptCopy_Click(object sender, RoutedEventArgs e)
    {
        ViewModel.Waiting = true;
        await Task.Run(async () =>
        {
            try
            {
                var id = 0;
                // Dispatcher.Invoke blocks until the UI thread has read the button, so id is set
                // before ShortenTransferLink uses it.
                Application.Current.Dispatcher.Invoke(() =>
                {
                    var button = sender as Button;
                    id = (int)button.CommandParameter;
                });
                var url = await UrlShortener.ShortenTransferLink(id);
                Application.Current.Dispatcher.Invoke(() =>
                {
                    // The clipboard is set on the UI thread, as WPF requires.
                    MyClipboard.SetText(url);
                    ViewModel.Waiting = false;
                });
            }
            catch (Exception ex)
            {
                Application.Current.Dispatcher.Invoke(() =>
                {
                    Alert.Show(ex.Message, "کپی آدرس بارنامه", this);
                    ViewModel.Waiting = false;
                });
            }
        });
    }

    private void BtnPriceList_Click(object sender, RoutedEventArgs e)
    {
        try
        {
            // The TransfersValues report gets the ids of every selected row. Any failure while
            // building or showing it is reported through ConnectError.
            var report = new Report(new Salary.Reports.DatabaseReports.TransfersValues(grid.SelectedItems.Cast<Salary.Transfers>().Select(x => x.Id).ToList()));
            report.Show();
        }
        catch
        {
            DatabaseOperator.ConnectError();
        }
    }

    private async void btnAddPost_Click(object sender, RoutedEventArgs e)
    {
        ViewModel.Waiting = true;
        var button = sender as Button;
        var id = (int)button.CommandParameter;
        await Task.Run(() =>
        {
            try
            {
                // found is true when the transfer already has at least one TransfersPost row. Both
                // values go into the query string: id 15 with one post row gives
                // ?id=15&found=True. Any exception in the lookup is shown by the catch and clears
                // Waiting.
                var found =
                    ViewModel.DataBase.Transfers.SingleOrDefault(x => x.Id == id)
                        .TransfersPost.Count != 0;
                Application.Current.Dispatcher.Invoke(() =>
                {
                    ViewModel.Waiting = false;
                    System.Diagnostics.Process.Start(
                        $"{Properties.Settings.Default.BarnamehSendPost}?id={id}&found={found}");
                });
            }
            catch (Exception ex)
            {
                Application.Current.Dispatcher.Invoke(() =>
                {
                    Alert.Show(ex.Message, "مشاهده بارنامه", this);
                    ViewModel.Waiting = false;
                });
            }
        });
    }

    /// <summary>
    /// Each time a row's details open, the two combo boxes in the details template are filled from
    /// lookup tables. A failure shows the connection error, and finally clears Waiting.
    /// </summary>
    private async void Grid_LoadingRowDetails(object sender, GridViewRowDetailsEventArgs e)
    {
        ViewModel.Waiting = true;
        try
        {

            var cmbTransferMetod = e.DetailsElement.FindName("cmbTransferMetod") as Telerik.Windows.Controls.RadComboBox;
            var cmbDoor2DoorMethod = e.DetailsElement.FindName("cmbDoor2DoorMethod") as Telerik.Windows.Controls.RadComboBox;

            // Each await queries the database again. The lists are not cached between rows.
            cmbTransferMetod.ItemsSource = await ViewModel.DataBase.TransfersMothods.ToListAsync();
            cmbDoor2DoorMethod.ItemsSource = await ViewModel.DataBase.tbl_Door2doorServices.ToListAsync();

        }
        catch
        {
            DatabaseOperator.ConnectError();
        }
        finally
        {
            ViewModel.Waiting = false;
        }
    }
}
