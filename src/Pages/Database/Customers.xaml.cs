/*
 * Code-behind for a WPF page that lists customers and manages each customer's services, ink
 * records and shipments. State lives in the XAML-bound ViewModel: OnNavigatedTo loads the customer
 * list once, and every dialog edits entities in the shared ViewModel.DataBase context. A cancelled
 * dialog rolls that context back with UndoChangesHelper.UndoDbContext. Grids are refreshed by
 * setting the bound collection to null, waiting 100 ms, then assigning it again. Row buttons that
 * open other pages first store their CommandParameter in the static
 * DatabaseOperator.NavigationParameter. Caught exceptions are routed to
 * DatabaseOperator.ConnectError, and ViewModel.Waiting brackets the slow work.
 */
using Salary.Classes;
using Salary.ViewModels.Database;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Entity;
using System.Data.Entity.Core.Objects;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using FirstFloor.ModernUI.Windows.Controls;
using System.Threading.Tasks;
using Salary.Reports;
using Salary.Reports.DatabaseReports;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using System.Globalization;

namespace Salary.Pages.Database
{
 /// <summary>
 /// Interaction logic for Customers.xaml
 /// </summary>
 public partial class Customers : UserControl, IPageContent
 {
  /// <summary>
  /// Only btnTranfers_Click uses this enum, passing Barbari as the navigation content.
  /// </summary>
  private enum Transfers
  {
   Barbari = 0,
   Post = 1
  }

  public Customers()
  {
   InitializeComponent();
  }

  public void OnNavigatedFrom() { }

  public async Task OnNavigatedTo()
  {
   // Switches the keyboard input language to fa-IR while this page is shown, so typing in its
   // fields uses the Persian layout.
   System.Windows.Input.InputLanguageManager.Current.CurrentInputLanguage =
    new CultureInfo("fa-IR");
   // The customer list is loaded only on the first visit; later visits keep the list, selection
   // and combo boxes as they were.
   if (ViewModel.Customers == null)
   {
    // The combo boxes are filled only when FillData reports success.
    if (await ViewModel.FillData(true, false))
    {
     ViewModel.Waiting = true;
     try
     {
      // Both lists are read from the same shared context. If either query throws, ConnectError
      // runs and the finally block still clears Waiting.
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
  }

  public void OnNavigatingTo(CancelEventArgs e) { }

  public void OnNavigatingFrom(CancelEventArgs e) { }

  private async void btnLoadServices_Click(object sender, RoutedEventArgs e)
  {
   try
   {
    ViewModel.Waiting = true;
    // The work runs on a thread-pool thread, so SelectedCustomer.tbl_ServiceHeader is read off the
    // UI thread. A null SelectedCustomer throws inside the task and ends in ConnectError.
    await Task.Run(async () =>
    {
     // Clearing first makes the later assignment a real change, even when the same collection
     // object is assigned again.
     ViewModel.Services = null;
     await Task.Delay(100);
     ViewModel.Services = ViewModel.SelectedCustomer.tbl_ServiceHeader;
    });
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

  private async void btnLoadInk_Click(object sender, RoutedEventArgs e)
  {
   try
   {
    ViewModel.Waiting = true;
    // Same null, delay and reassign sequence as btnLoadServices_Click, applied to the customer's
    // InkUseAndSell collection.
    await Task.Run(async () =>
    {
     // Forces UI to load grid from scrach
     ViewModel.Inks = null;
     await Task.Delay(100);
     ViewModel.Inks = ViewModel.SelectedCustomer.InkUseAndSell;
    });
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

  private void btnTranfers_Click(object sender, RoutedEventArgs e)
  {
   (Parent as System.Windows.Navigation.NavigationWindow).Navigate(Transfers.Barbari);
  }

  private async void btnCustomerTransfers_Click(object sender, RoutedEventArgs e)
  {
   // The row's id is unboxed to int, so this throws if the button's CommandParameter is not a
   // boxed int. NavigationParameter must be set before Navigate, because it is the only value
   // handed to the next page here.
   DatabaseOperator.NavigationParameter = (int)(sender as Button).CommandParameter;
   await MainWindow.Navigate(MainWindowButtons.Database_Transfer);
  }

  private async void btnCustomerBuys_Click(object sender, RoutedEventArgs e)
  {
   DatabaseOperator.NavigationParameter = (int)(sender as Button).CommandParameter;
   await MainWindow.Navigate(MainWindowButtons.Database_Buys);
  }

  private async void btnCustomerFactors_Click(object sender, RoutedEventArgs e)
  {
   // Stored without a cast, so whatever object the button binds is passed through unchanged.
   DatabaseOperator.NavigationParameter = (sender as Button).CommandParameter;
   await MainWindow.Navigate(MainWindowButtons.Database_FormalInvoice);
  }

  private void btnCustomerSMSs_Click(object sender, RoutedEventArgs e)
  {
   DatabaseOperator.NavigationParameter = (int)(sender as Button).CommandParameter;
  }

  private async void btnLoad_Click(object sender, RoutedEventArgs e)
  {
   // The grid's search text is saved before the reload and applied again afterwards, so the user's
   // filter still applies to the reloaded rows.
   string StoreSearch = grid.GetSearchBoxText();
   await ViewModel.FillData(true, true);
   grid.SearchWithSearchBox(StoreSearch);
  }

  private async void btnNew_Click(object sender, RoutedEventArgs e)
  {

   // The AddCustomer permission gates the dialog. The customer list is reloaded only when the
   // dialog returns true.
   if (User.GetPermission(Actions.AddCustomer, true))
   {

    AddCustomer dlg = new AddCustomer(ViewModel.DataBase);
    if (dlg.ShowDialog() == true)
    {
     var StoreSearch = grid.GetSearchBoxText();
     await ViewModel.FillData(true, true);
     grid.SearchWithSearchBox(StoreSearch);
    }
   }
  }

  private async void btnEditCustomer_Click(object sender, RoutedEventArgs e)
  {

   customers customer = (customers)(sender as Button).CommandParameter;

   // Only the miscellaneous customer needs the extra EditMiscellaneousCustomer permission; any
   // other customer opens for editing with no permission check here.
   if (customer.customerID == DatabaseOperator.MiscellaneousCustomerId && !User.GetPermission(Actions.EditMiscellaneousCustomer, true))
   {
    return;
   }

   AddCustomer dlg = new AddCustomer(ViewModel.DataBase, customer);
   if (dlg.ShowDialog() == true)
   {
    var StoreSearch = grid.GetSearchBoxText();
    await ViewModel.FillData(true, true);
    grid.SearchWithSearchBox(StoreSearch);
   }
   else
   {
    // The dialog worked on tracked entities of the shared context, so a cancel reverts them before
    // anything else saves that context.
    UndoChangesHelper.UndoDbContext(ViewModel.DataBase);
   }
  }

  private async void btnNewService_Click(object sender, RoutedEventArgs e)
  {
   // Passing true makes ServiceDialog clear the service grid before reassigning it.
   AddService dlg = new AddService(ViewModel.DataBase, ViewModel.SelectedCustomer);
   await ServiceDialog(dlg, true);
  }

  /// <summary>
  /// Shows Add Service and reloads the customer's services after dialog
  /// </summary>
  private async Task ServiceDialog(AddService dlg, bool refresh = false)
  {
   // The permission is checked only after the caller has already built the dialog, so construction
   // happens even when access is refused.
   if (User.GetPermission(Actions.AddService, true))
   {
    try
    {
     if (dlg.ShowDialog() == true)
     {
      ViewModel.Waiting = true;
      await Task.Run(async () =>
      {
       // With refresh false (the edit path), the same collection is reassigned without the null
       // step.
       if (refresh)
       {
        ViewModel.Services = null;
        await Task.Delay(100);
       }
       ViewModel.Services = ViewModel.SelectedCustomer.tbl_ServiceHeader;
      });

      ViewModel.Waiting = false;

      // The print report is built only after Waiting is cleared. It is keyed by the header id that
      // the dialog saved.
      if (dlg.Print)
      {
       var report = new Salary.Reports.DatabaseReports.Service();
       report.ReportParameters["HeaderId"].Value = dlg.Service.pkServiceHeadId;
       var vm = new Report(report);
       vm.Show();
      }
     }
     else
     {
      // Cancelling reverts anything the dialog changed in the shared context.
      UndoChangesHelper.UndoDbContext(ViewModel.DataBase);
     }
    }
    catch
    {
     DatabaseOperator.ConnectError();
    }
   }
  }

  private async void btnEditService_Click(object sender, RoutedEventArgs e)
  {
   var service = (int)(sender as Button).CommandParameter;
   // The edit dialog receives only the service id, and ServiceDialog runs with refresh left false.
   AddService dlg = new AddService(ViewModel.DataBase, service);
   await ServiceDialog(dlg);
  }

  private async void btnNewInk_Click(object sender, RoutedEventArgs e)
  {
   AddInk dlg = new AddInk(ViewModel.DataBase, null, ViewModel.SelectedCustomer);
   await InkDialog(dlg, true);
  }

  private async void btnEditInk_Click(object sender, RoutedEventArgs e)
  {
   try
   {
    var ink = (InkUseAndSell)(sender as Button).CommandParameter;
    // Where on the DbSet builds a deferred query for the one row with this ID. Nothing is read
    // from the database on this line.
    AddInk dlg = new AddInk(ViewModel.DataBase, ViewModel.DataBase.InkUseAndSell.Where(x => x.ID == ink.ID));
    await InkDialog(dlg, true);
   }
   catch
   {
    DatabaseOperator.ConnectError();
   }
  }

  private async void btnDeleteInk_Click(object sender, RoutedEventArgs e)
  {

   // Deleting an ink uses the AddInk permission.
   if (User.GetPermission(Actions.AddInk, true))
   {
    try
    {
     if (ModernDialog.ShowMessage("آیا از حذف جوهر مطمئن هستید؟", "", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
     {
      InkUseAndSell ink = (InkUseAndSell)(sender as Button).CommandParameter;
      // Remove only marks the entity as deleted in the context. The row disappears from the
      // database when SaveDatabase runs inside the task below. Answering No leaves the context
      // untouched.
      ViewModel.DataBase.InkUseAndSell.Remove(ink);

      ViewModel.Waiting = true;
      await Task.Run(async () =>
      {
       await DatabaseOperator.SaveDatabase(ViewModel.DataBase);
       // Forces UI to load grid from scrach
       ViewModel.Inks = null;
       await Task.Delay(100);
       ViewModel.Inks = ViewModel.SelectedCustomer.InkUseAndSell;
      });
     }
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

  private async void btnDeleteService_Click(object sender, RoutedEventArgs e)
  {

   if (User.GetPermission(Actions.AddService, true))
   {
    try
    {
     if (ModernDialog.ShowMessage("آیا از حذف خدمات مطمئن هستید؟", "", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
     {
      var service = (tbl_ServiceHeader)(sender as Button).CommandParameter;

      // Same sequence as ink deletion: confirm, mark as removed, save off the UI thread, then
      // rebind the service grid. The AddService permission gates it.
      ViewModel.DataBase.tbl_ServiceHeader.Remove(service);

      ViewModel.Waiting = true;
      await Task.Run(async () =>
      {
       await DatabaseOperator.SaveDatabase(ViewModel.DataBase);

       // Forces UI to load grid from scrach
       ViewModel.Services = null;
       await Task.Delay(100);
       ViewModel.Services = ViewModel.SelectedCustomer.tbl_ServiceHeader;
      });
     }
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

  [Obsolete]
  private async Task Transfer()
  {
   try
   {
    if (User.GetPermission(Actions.AddTransfer, true))
    {
     // Every early return below still passes through the finally block, which clears Waiting.
     ViewModel.Waiting = true;

     if (string.IsNullOrEmpty(ViewModel.SelectedAddress.Mobile) || string.IsNullOrWhiteSpace(ViewModel.SelectedAddress.Mobile))
     {
      Alert.Show("امکان ثبت ارسال برای این آدرس وجود ندارد\nشماره همراه خالی است", "ارسال بار", this);
      return;
     }

     // Any mobile not beginning with "09" is rejected; for example, a number written with a
     // leading "+" fails this check.
     if (!ViewModel.SelectedAddress.Mobile.StartsWith("09"))
     {
      Alert.Show("امکان ثبت ارسال برای این آدرس وجود ندارد\nشماره همراه نامعتبر است", "ارسال بار", this);
      return;
     }

     if (string.IsNullOrEmpty(ViewModel.SelectedAddress.Name))
     {
      Alert.Show("امکان ثبت ارسال برای این آدرس وجود ندارد\nنام گیرنده خالی است", "ارسال بار", this);
      return;
     }

     if (ViewModel.TransferMethod == null)
     {
      Alert.Show("روش ارسال خالی است", "ارسال بار", this);
      return;
     }

     // A transfer method with pkId 2 also requires a door-to-door service. This check also
     // guarantees Door2DoorService is non-null for the report choice further down.
     if (ViewModel.TransferMethod.pkId == 2 && ViewModel.Door2DoorService == null)
     {
      Alert.Show("روش ارسال درب به درب خالی است", "ارسال بار", this);
      return;
     }

     // Only the date part is kept. TruncateTime strips the time from each stored TrasnferDate
     // inside the query, so any time earlier today matches.
     DateTime date = DateTime.Now.Date;
     int customerId = ViewModel.SelectedCustomer.customerID;

     var showDialog = false;
     var showLastTransfer = true;
     int id = 0;

     // Built before the lookup. It becomes either the new row or the source of the values copied
     // onto today's row.
     Salary.Transfers tr = new Salary.Transfers
     {
      Address1 = ViewModel.AddressLine1,
      Address2 = ViewModel.AddressLine2,
      Address3 = ViewModel.AddressLine3,
      fkCustomerID = ViewModel.SelectedCustomer.customerID,
      HasFactor = ViewModel.PackageIncludeInvoice,
      HasServicePapar = ViewModel.PackageIncludeService,
      NoPackages = ViewModel.NoPackages,
      Mobile = ViewModel.SelectedAddress.Mobile,
      Person = ViewModel.SelectedAddress.Name,
      Value = ViewModel.PackageValue,
      TrasnferDate = DateTime.Now,
      fkTransferMethod = ViewModel.TransferMethod.pkId,
      fkDoor2DoorTransferMethod = ViewModel.Door2DoorService?.pkId,
      Explain = ViewModel.Explain,
      CompanyNameReplacement = ViewModel.AlterCompanyName

     };

     Salary.Transfers todayTr = null;
     await Task.Run(() =>
     {
       // SingleOrDefault throws if the customer already has two rows dated today, and that
       // exception ends in ConnectError.
       todayTr = ViewModel.DataBase.Transfers.SingleOrDefault(x => x.fkCustomerID == customerId
       && EntityFunctions.TruncateTime(x.TrasnferDate) == date);
     });

     if (todayTr != null)
     {
      // Answering No leaves showDialog false, so nothing is saved or printed.
      if (ModernDialog.ShowMessage("برای این مشتری در روز جاری ارسال ثبت شده است.\nآیا تمایل به روزرسانی این رسید دارید?", "ارسال بار", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
      {
       // The update copies only these fields. The date on today's row keeps its old value.
       todayTr.Address1 = tr.Address1;
       todayTr.Address2 = tr.Address2;
       todayTr.Address3 = tr.Address3;
       todayTr.HasFactor = tr.HasFactor;
       todayTr.HasServicePapar = tr.HasServicePapar;
       todayTr.Mobile = tr.Mobile;
       todayTr.NoPackages = tr.NoPackages;
       todayTr.Person = tr.Person;
       todayTr.fkDoor2DoorTransferMethod = tr.fkDoor2DoorTransferMethod;
       todayTr.fkTransferMethod = tr.fkTransferMethod;
       todayTr.Value = tr.Value;
       todayTr.Explain = tr.Explain;
       todayTr.CompanyNameReplacement = tr.CompanyNameReplacement;

       ViewModel.SelectedCustomer.Password = null;

       if (await DatabaseOperator.SaveDatabase(ViewModel.DataBase))
       {
        // The update path takes today's row's id; the insert path takes the new row's id after
        // its save, so the receipt link matches the transfer that the label shows.
        id = todayTr.Id;
        showDialog = true;
        // showLastTransfer is false after an update and true after an insert; the value is passed
        // to the report constructor.
        showLastTransfer = false;
       }
      }
     }
     else
     {
      int? lastPost = 0;
      await Task.Run(() =>
      {
       // This is the TransfersPost count of the customer's highest-Id transfer. It stays null when
       // the customer has no transfers, and insertion then proceeds. A count of 0 blocks
       // insertion; a count of 2, for example, allows it.
       lastPost = ViewModel.SelectedCustomer.Transfers.OrderByDescending(x => x.Id).FirstOrDefault()?.TransfersPost?.Count;
      });

      if (lastPost.HasValue && lastPost.Value == 0)
      {
       Alert.Show("برای آخرین ارسال این مشتری رسید باربری ثبت نشده است", "ارسال بار", this);
       return;
      }

      // The new row gets its Id only after the save succeeds, which is why id is read from tr
      // afterwards.
      ViewModel.DataBase.Transfers.Add(tr);

      ViewModel.SelectedCustomer.Password = null;
      if (await DatabaseOperator.SaveDatabase(ViewModel.DataBase))
      {
       id = tr.Id;
       showLastTransfer = true;
       showDialog = true;
      }
     }

     Telerik.Reporting.Report report;
     
     if (showDialog)
     {
      // The && short-circuit keeps Door2DoorService from being read unless pkId is 2. Method 2
      // with door-to-door service 1 prints TransfersPost; every other combination prints
      // Transfers.
      if (ViewModel.TransferMethod.pkId == 2 && ViewModel.Door2DoorService.pkId == 1)
      {
       report = new Salary.Reports.DatabaseReports.TransfersPost(showLastTransfer);
      }
      else
      {
       report = new Salary.Reports.DatabaseReports.Transfers(showLastTransfer);
      }

      // Report errors are shown with their own message rather than through ConnectError.
      try
      {
       ViewModel.Waiting = true;
       await DatabaseOperator.ShowTransfer(id, report, ViewModel.NoPackages);
      }
      catch (Exception ex)
      {
       Alert.Show(ex.Message, "", this);
      }
      finally
      {
       ViewModel.Waiting = false;
      }
     }
    }
   }
   catch (Exception)
   {
    DatabaseOperator.ConnectError();
   }
   finally
   {
    ViewModel.Waiting = false;
   }
  }

  private async void btnBarbari_Click(object sender, RoutedEventArgs e)
  {
   // Both shipment buttons run the same Transfer; the method selected in ViewModel.TransferMethod,
   // not the button, decides how the shipment is recorded.
   await Transfer();
  }

  private async void btnPost_Click(object sender, RoutedEventArgs e)
  {
   await Transfer();
  }

  private void btnPrintService_Click(object sender, RoutedEventArgs e)
  {
   // The id is unboxed from CommandParameter and sent to the Service report as its HeaderId
   // parameter.
   var service = (int)(sender as Button).CommandParameter;
   var report = new Service();
   report.ReportParameters["HeaderId"].Value = service;
   Report vm = new Report(report);
   vm.Show();
  }

  private void btnPrintInk_Click(object sender, RoutedEventArgs e)
  {
   try
   {
    // Every selected ink row becomes its ID. With nothing selected, an empty list goes to the Ink
    // report.
    var items = gridInks.SelectedItems.Select(x => ((InkUseAndSell)x).ID).ToList();
    Report vm = new Report(new Salary.Reports.Ink(items));
    vm.Show();
   }
   catch
   {
    DatabaseOperator.ConnectError();
   }
  }

  /// <summary>
  /// Shows Add Ink and reloads the customer's inks after dialog
  /// </summary>
  private async Task InkDialog(AddInk dlg, bool refresh = false)
  {
   try
   {
    // The permission check sits inside the try, so an exception from it also ends in ConnectError.
    if (User.GetPermission(Actions.AddInk, true))
    {
     if (dlg.ShowDialog() == true)
     {
      ViewModel.Waiting = true;
      await Task.Run(async () =>
      {
       // Both current callers pass true, so the ink grid is always cleared before being
       // reassigned.
       if (refresh)
       {
        ViewModel.Inks = null;
        await Task.Delay(100);
       }
       // Forces UI to load grid from scrach
       ViewModel.Inks = ViewModel.SelectedCustomer.InkUseAndSell;
      });

      ViewModel.Waiting = false;

      if (dlg.Print)
      {
       // Prints the ink rows the dialog reports in its Inks list, by ID.
       Report vm = new Report(new Salary.Reports.Ink(dlg.Inks.Select(x => x.ID).ToList()));
       vm.Show();
      }
     }
     else
     {
      UndoChangesHelper.UndoDbContext(ViewModel.DataBase);
     }
    }
   }
   catch
   {
    DatabaseOperator.ConnectError();
   }
  }

  private void btnPrintServices_Click(object sender, RoutedEventArgs e)
  {
   try
   {
    // Each id is boxed as object so the Select yields the list of objects this Report constructor
    // is given, with HeaderId as the parameter name.
    var items = gridServices.SelectedItems.Select(x => (object)((tbl_ServiceHeader)x).pkServiceHeadId).ToList();
    var vm = new Report("", typeof(Service), "HeaderId", items, false, LabelTypes.Address);
    vm.Show();
   }
   catch
   {
    DatabaseOperator.ConnectError();
   }
  }

  private void BtnUpload_OnClick(object sender, RoutedEventArgs e)
  {
   // The dialog is keyed by the customer's CustomerNo, and its result is not used here.
   var d = new UploadFile(ViewModel.SelectedCustomer.CustomerNo);
   d.ShowDialog();
  }

  private void btnUploadFileSMSInvoice_OnClick(object sender, RoutedEventArgs e)
  {
   var d = new UploadFile(ViewModel.SelectedCustomer.CustomerNo);
   d.ShowDialog();


   // After the dialog closes, a non-empty InvoiceCode is parsed as a long into
   // ViewModel.FactorCode.
   if (!string.IsNullOrEmpty(d.InvoiceCode))
    ViewModel.FactorCode = long.Parse(d.InvoiceCode);
  }

  private async void btnCustomerPayments_Click(object sender, RoutedEventArgs e)
  {
   // Same hand-off as the other row buttons: store the customer id, then open the payments page.
   DatabaseOperator.NavigationParameter = (int)(sender as Button).CommandParameter;
   await MainWindow.Navigate(MainWindowButtons.Database_Payments);
  }

  private async void BtnCustomerCheques_Click(object sender, RoutedEventArgs e)
  {
   // Like the formal invoice button, the parameter is passed through without an int cast.
   DatabaseOperator.NavigationParameter = (sender as Button).CommandParameter;
   await MainWindow.Navigate(MainWindowButtons.Database_Cheques);
  }

  private async void btnCustomerWarrantyCards_Click(object sender, RoutedEventArgs e)
  {
   DatabaseOperator.NavigationParameter = (int)(sender as Button).CommandParameter;
   await MainWindow.Navigate(MainWindowButtons.Database_WarrantyCards);
  }
 }
}
