/*
 * Creates or edits an after-sales service record for a customer, using a DatabaseEntities context
 * that the caller supplies. The customer constructor builds a new header with ExitDate set to now.
 * The id constructor stores the id, and InitAsync loads that header once the window is Loaded.
 * InitAsync also binds the components this customer bought, from GetBoughtComponents, to the
 * component list. OK requires an enter date and, on the first save of a new record, assigns a
 * shown number and adds the header, then saves and closes on success.
 */
using FirstFloor.ModernUI.Windows.Controls;
using Salary.Classes;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace Salary.Pages.Database
{
    /// <summary>
    /// Interaction logic for AddService.xaml
    /// </summary>
    public partial class AddService : ModernWindow
    {
        /// <summary>
        /// Shared context from the caller. The new header and removed rows reach the database only
        /// when SaveDatabase runs.
        /// </summary>
        DatabaseEntities db;
        bool IsAddingMode;
        /// <summary>
        /// Stops OK after a failed save from adding the header again and taking another shown
        /// number.
        /// </summary>
        bool IsAdded;
        int Id;

        /// <summary>
        /// Set only by the OK-and-print button, for the caller to read after the dialog closes.
        /// </summary>
        public bool Print { get; private set; }
        public tbl_ServiceHeader Service { get; private set; }

        public AddService(DatabaseEntities database, customers customer)
        {
            InitializeComponent();
            IsAddingMode = true;
            db = database;
            var newTransferHeader = new tbl_ServiceHeader
            {
                ExitDate = DateTime.Now,
                customers = customer,
                fkCustomerId = customer.customerID
            };
            ViewModel.Service = newTransferHeader;
            Loaded += AddService_Loaded;
        }
        public AddService(DatabaseEntities database, int service)
        {
            InitializeComponent();
            db = database;
            Id = service;
            Loaded += AddService_Loaded;
        }

        private async void AddService_Loaded(object sender, RoutedEventArgs e)
        {
            await InitAsync();
        }

        async Task InitAsync()
        {
            try
            {
                ViewModel.Waiting = true;
                IQueryable<GetBoughtComponents_Result> results = null;
                // In edit mode the header must be loaded first, because the component query needs
                // its fkCustomerId.
                if (!IsAddingMode)
                    ViewModel.Service = await db.tbl_ServiceHeader.SingleAsync(x => x.pkServiceHeadId == Id);

                // Obtains the query on a worker thread, then binds it to the component combo on
                // the UI thread.
                await Task.Run(() =>
                {
                    results = db.GetBoughtComponents(ViewModel.Service.fkCustomerId);
                });
                cmdComponents.ItemsSource = results;
            }
            catch
            {
                // Any load failure is shown as a connection error and the window closes.
                Classes.DatabaseOperator.ConnectError();
                Close();
            }
            finally { ViewModel.Waiting = false; }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }

        private async void btnOK_Click_1(object sender, RoutedEventArgs e)
        {
            // Without an enter date, nothing is added or saved and the window stays open.
            if (!ViewModel.Service.EnterDate.HasValue)
            {
                Classes.Alert.Show("تاریخ ورود خالی است", "رسید خدمات", this);
                return;
            }
            ViewModel.Waiting = true;
            if (IsAddingMode && !IsAdded)
            {
                // The procedure yields a nullable number. When it is null, the header keeps its
                // current ShownId.
                var shownId = db.GetNextServicesId().Single();
                if (shownId.HasValue)
                    ViewModel.Service.ShownId = (int)shownId.Value;
                db.tbl_ServiceHeader.Add(ViewModel.Service);
                IsAdded = true;
            }
            // On failure the window stays open with IsAdded set, so a retry only saves.
            if (await Classes.DatabaseOperator.SaveDatabase(db))
            {
                DialogResult = true;
                Close();
            }
            ViewModel.Waiting = false;
        }

        private void grid_AddingNewDataItem(object sender, GridViewAddingNewEventArgs e)
        {
            var grid = e.OwnerGridViewItemsControl;
            grid.CurrentColumn = grid.Columns[0];
            System.Windows.Input.InputLanguageManager.Current.CurrentInputLanguage = new CultureInfo("fa-IR");
        }

        private void btnOKandPrint_Click(object sender, RoutedEventArgs e)
        {
            // Print and Service are set before running the shared OK path, so they stay set even
            // if validation or the save fails.
            Print = true;
            Service = ViewModel.Service;
            btnOK_Click_1(null, null);
        }

        private void grid_Deleting(object sender, GridViewDeletingEventArgs e)
        {
            // Rows are removed from the context only after a Yes, and any Remove that throws is
            // ignored.
            var res = ModernDialog.ShowMessage("آیا از حذف ردیف مطمئن هستید?", "خدمات پس از فروش", MessageBoxButton.YesNo);
            if (res == MessageBoxResult.Yes)
            {
                foreach (var item in e.Items)
                {
                    try
                    {
                        db.tbl_Services.Remove(item as tbl_Services);
                    }
                    catch { }
                }
            }
            else e.Cancel = true;
        }
    }
}
