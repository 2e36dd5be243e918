/*
 * Edits one formal buy invoice header and its rows in a window bound to ViewModel.Factor. It
 * either creates a header for a given customer or loads an existing one by id. Loading fills the
 * goods list for the current company. As grid cells change, a row takes its unit price from the
 * chosen good, and its tax and charges are recomputed from the coefficients for the invoice date.
 * Added headers and removed rows reach the database only when OK saves the shared context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using FirstFloor.ModernUI.Windows.Controls;
using Salary.Classes;
using System.Data.Entity;
using System.Globalization;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace Salary.Pages.Database
{
    /// <summary>
    /// Interaction logic for AddFormalBuyInvoice.xaml
    /// </summary>
    public partial class AddFormalBuyInvoice : ModernWindow
    {
        /// <summary>
        /// The header on ViewModel.Factor: the new one the adding constructor makes, or the one
        /// InitAsync loads in edit mode.
        /// </summary>
        public FormalBuyInvoiceHeader Factor => ViewModel.Factor;
        /// <summary>
        /// Context passed in by the caller; every query, add and remove here goes through it, so
        /// nothing is written until SaveDatabase runs on it.
        /// </summary>
        DatabaseEntities db;
        bool IsAddingMode;
        int Id;
        /// <summary>
        /// Set once the new header is in the context, so pressing OK again after a failed save does
        /// not add the same header twice.
        /// </summary>
        bool IsAdded;
        public AddFormalBuyInvoice(DatabaseEntities database, customers customer)
        {
            this.InitializeComponent();
            IsAddingMode = true;
            this.db = database;
            var header = new FormalBuyInvoiceHeader()
            {
                Date = DateTime.Now,
                customers = customer,
                fkCustomerId = customer.customerID,
            };
            ViewModel.Factor = header;
            Loaded += AddFactor_Loaded;
        }
        public AddFormalBuyInvoice(DatabaseEntities database, int factor)
        {
            this.InitializeComponent();
            this.db = database;
            this.Id = factor;
            Loaded += AddFactor_Loaded;
        }

        async void AddFactor_Loaded(object sender, RoutedEventArgs e)
        {
            await InitAsync();
        }

        /// <summary>
        /// In edit mode the header is read with SingleAsync, so a missing id throws; that, like any
        /// connection failure, shows the connection error and closes the window.
        /// </summary>
        async Task InitAsync()
        {
            try
            {
                ViewModel.Waiting = true;
                cmdGoods.ItemsSource = await db.FormalBuyGoods
                    .Where(x => x.CompanyId == User.CompanyId).ToArrayAsync();
                if (!IsAddingMode)
                    ViewModel.Factor = await db.FormalBuyInvoiceHeader.SingleAsync(x => x.pkId == Id);
            }
            catch (Exception)
            {
                DatabaseOperator.ConnectError(null, null);
                Close();
            }
            finally
            {
                ViewModel.Waiting = false;
            }
        }
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }

        private async void btnOK_Click_1(object sender, RoutedEventArgs e)
        {
            ViewModel.Waiting = true;
            if (IsAddingMode && !IsAdded)
            {
                db.FormalBuyInvoiceHeader.Add(ViewModel.Factor);
                IsAdded = true;
            }
            // The window closes only on a successful save; otherwise it stays open with its edits
            // so the user can retry.
            if (await DatabaseOperator.SaveDatabase(db))
            {
                DialogResult = true;
                Close();
            }
            ViewModel.Waiting = false;
        }

        private void grid_AddingNewDataItem(object sender, GridViewAddingNewEventArgs e)
        {
            var owner = e.OwnerGridViewItemsControl;
            // Moves the new row to its first column and switches keyboard input to the Persian
            // culture.
            owner.CurrentColumn = owner.Columns[0];
            InputLanguageManager.Current.CurrentInputLanguage = new CultureInfo("fa-IR");
        }

        private (int tax, int charges) calculateTax(FormalBuyInvoices buyInvoice)
        {
            // The tax base is price times count minus discount, e.g. 1000 × 3 − 200 = 2800;
            // coefficients 0.09 and 0.03 then give tax 252 and charges 84, and the int casts drop
            // any fraction.
            var total = buyInvoice.Phi * buyInvoice.Count - buyInvoice.Discount;

            var taxes = DatabaseOperator.GetTaxCoef(ViewModel.Factor.Date);
            var taxCoef = taxes.Item1;
            var chargeCoef = taxes.Item2;

            int tax = (int)(taxCoef * total);
            int charges = (int)(chargeCoef * total);
            return (tax, charges);
        }
        private void grid_CellEditEnded(object sender, GridViewCellEditEndedEventArgs e)
        {
            try
            {
                var formalRow = (e.Cell as GridViewCell).DataContext as FormalBuyInvoices;
                // The chosen good's BuyPhi is copied in first, so the tax recomputed below uses
                // the new price; a good without BuyPhi keeps the old Phi.
                if ((e.Cell as GridViewCell).Column.UniqueName == "Goods" && e.NewData != null)
                {
                    var Phi = db.FormalBuyGoods.Where(x => x.pkId == formalRow.fkGoodId).Select(x => x.BuyPhi).First();
                    if (Phi.HasValue)
                        formalRow.Phi = Phi.Value;
                }
                // A change to any input of the tax base recomputes Tax and Charges; if a lookup
                // throws, the row is left as it was.
                if ((e.Cell as GridViewCell).Column.UniqueName
                    is "Goods" or "Count" or "Phi" or "Discount")
                {
                    var taxResult = calculateTax(formalRow);
                    var tax = taxResult.tax;
                    var charges = taxResult.charges;
                    formalRow.Tax = tax;
                    formalRow.Charges = charges;
                }
            }
            catch (Exception) { }
        }

        private void grid_Deleting(object sender, GridViewDeletingEventArgs e)
        {
            if (ModernDialog.ShowMessage("آیا از حذف ردیف مطمئن هستید?", "فاکتور رسمی", MessageBoxButton.YesNo)
                == MessageBoxResult.Yes)
            {
                // On Yes each selected row is removed from the context; otherwise the grid delete
                // is cancelled and the rows stay.
                foreach (var item in e.Items)
                {
                    db.FormalBuyInvoices.Remove(item as FormalBuyInvoices);
                }
            }
            else
            {
                e.Cancel = true;
            }
        }
    }
}
