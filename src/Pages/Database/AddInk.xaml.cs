/*
 * Edits the ink use and sale rows for one customer in a grid. It either starts an empty list for
 * new rows or edits rows from a given query. Loading fills the ink and purpose lists. New rows
 * take their date, factor number and customer from the defaults shown with the grid. When a row's
 * ink or purpose changes, its cost is looked up from the ink category: the sell cost for purpose
 * 2, the buy cost otherwise. OK saves the context, and OK-and-print also hands the rows and a
 * print flag to the caller.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using FirstFloor.ModernUI.Windows.Controls;
using Salary.Classes;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace Salary.Pages.Database
{
    /// <summary>
    /// Interaction logic for AddInk.xaml
    /// </summary>
    public partial class AddInk : ModernWindow
    {
        /// <summary>
        /// Set only by OK-and-print, together with Inks, so after the dialog closes the caller can
        /// tell whether to print and what to print.
        /// </summary>
        public bool Print { get; private set; }
        public IEnumerable<InkUseAndSell> Inks { get; private set; }
        private DatabaseEntities db;
        /// <summary>
        /// True when no inks query was given; only then are the grid rows added to the context on
        /// OK.
        /// </summary>
        private bool IsAddingMode;
        public AddInk(
            DatabaseEntities database,
            IQueryable<InkUseAndSell> inks,
            customers customer = null)
        {
            InitializeComponent();
            this.db = database;
            // A query means edit mode. The customer comes from its first row, so the query must
            // yield at least one row, and new rows are appended at the bottom.
            if (inks is not null)
            {
                grid.NewRowPosition = GridViewNewRowPosition.Bottom;
                ViewModel.Customer = inks.First().customers;
                ViewModel.Inks = inks;
            }
            else
            {
                IsAddingMode = true;
                ViewModel.Customer = customer;
                ViewModel.Inks = new List<InkUseAndSell>();
            }
            Loaded += AddService_Loaded;
        }

        async void AddService_Loaded(object sender, RoutedEventArgs e)
        {
            await InitAsync();
        }

        async Task InitAsync()
        {
            try
            {
                ViewModel.Waiting = true;
                // Only categories flagged ShowInList are offered. A load failure shows the
                // connection error but keeps the window open.
                cmbInks.ItemsSource = await db.InkSellCategory.Where(x => x.ShowInList == true).ToListAsync();
                cmbBuyType.ItemsSource = await db.InkUseType.ToListAsync();
            }
            catch (Exception )
            {
                DatabaseOperator.ConnectError(null, null);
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

        private async void btnOK_Click(object sender, RoutedEventArgs e)
        {
            if (IsAddingMode)
            {
                // In edit mode nothing is added; the save writes whatever changes the context
                // already tracks.
                db.InkUseAndSell.AddRange(ViewModel.Inks);
            }
            if (await DatabaseOperator.SaveDatabase(db))
            {
                DialogResult = true;
                Close();
            }
        }

        private void RadGridView_AddingNewDataItem(object sender, GridViewAddingNewEventArgs e)
        {
            var model = new InkUseAndSell()
            {
                UseDate = DefaultDate.SelectedDate == null ?
                    DateTime.Now : DefaultDate.SelectedDate.Value,
                factorNo = (int?)DefaultFactorNo.Value,
                customers = ViewModel.Customer,
                fkCustomerId = ViewModel.Customer.customerID,
            };
            e.NewObject = model;
            var owner = e.OwnerGridViewItemsControl;
            owner.CurrentColumn = owner.Columns[0];
        }

        private void RadGridView_BeginningEdit(object sender, GridViewBeginningEditRoutedEventArgs e)
        {
            // Persian keyboard for the purpose column, US English for the ink column.
            if ((e.Cell as GridViewCell).Column.UniqueName == "Buy")
            {
                InputLanguageManager.Current.CurrentInputLanguage =
                    new CultureInfo("fa-IR");
            }
            else if ((e.Cell as GridViewCell).Column.UniqueName == "Ink")
            {
                InputLanguageManager.Current.CurrentInputLanguage =
                    new CultureInfo("en-US");
            }
        }
        private void btnOKandPrint_Click(object sender, RoutedEventArgs e)
        {
            Print = true;
            Inks = ViewModel.Inks;
            btnOK_Click(null, null);
        }

        private void grid_CellEditEnded(object sender, GridViewCellEditEndedEventArgs e)
        {
            var inkUse = (e.Cell as GridViewCell).DataContext as InkUseAndSell;
            if ((e.Cell as GridViewCell).Column.UniqueName == "Buy" && e.NewData != null)
            {
                // Here the new value is the purpose id: 2 takes the category's SellCost and any
                // other value its BuyCost, using the row's current ink.
                var buy = (int)e.NewData;
                try
                {
                    if (buy == 2)
                    {
                        inkUse.Cost = db.InkSellCategory.Where(x => x.ID == inkUse.fkInkID)
                            .Select(x => x.SellCost).First().Value;
                    }
                    else
                    {
                        inkUse.Cost = db.InkSellCategory.Where(x => x.ID == inkUse.fkInkID)
                            .Select(x => x.BuyCost).First().Value;
                    }

                }
                catch (Exception) { }
            }
            else if ((e.Cell as GridViewCell).Column.UniqueName == "Ink" && e.NewData != null)
            {
                // Here the new ink id is paired with the row's stored purpose, so both columns
                // follow the same cost rule. A missing category or a null cost throws, and the
                // catch leaves Cost unchanged.
                var newInk = (int)e.NewData;
                try
                {

                    if (inkUse.fkPurposeID == 2)
                    {
                        inkUse.Cost = db.InkSellCategory.Where(x => x.ID == newInk)
                            .Select(x => x.SellCost).First().Value;
                    }
                    else
                    {
                        inkUse.Cost = db.InkSellCategory.Where(x => x.ID == newInk)
                            .Select(x => x.BuyCost).First().Value;
                    }


                }
                catch (Exception) { }
            }
        }

        private void grid_Deleting(object sender, GridViewDeletingEventArgs e)
        {
            if (ModernDialog.ShowMessage("آیا از حذف ردیف مطمئن هستید?", "جوهر", MessageBoxButton.YesNo)
                != MessageBoxResult.Yes)
            {
                // Any answer other than Yes cancels the delete, so the rows stay in the grid.
                e.Cancel = true;
            }
        }
    }
}
