/*
 * Adds a new warranty card for a customer, or edits an existing one, together with the grid of
 * components it covers and an optional scanned card image. The constructor only picks the mode.
 * The load handler then fills the product and serial lists from the shared context and either
 * fetches the card by id or finishes the new one. Grid validation keeps each component on at most
 * one card, and OK commits the grid, adds a new card to the context once and saves. Print tells
 * the caller which OK button closed the dialog.
 */
using FirstFloor.ModernUI.Windows.Controls;
using Microsoft.Win32;
using Salary.Classes;
using Salary.ViewModels.Database;
using System;
using System.Data.Entity;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Windows;
using Telerik.Windows.Controls;

namespace Salary.Pages.Database
{
    /// <summary>
    /// Interaction logic for AddWarrantyCard.xaml
    /// </summary>
    public partial class AddWarrantyCard
    {
        /// <summary>
        /// Id of the card to load in edit mode; unused when adding.
        /// </summary>
        int Id;
        public Salary.WarrantyCards WarrantyCard { get { return ViewModel.WarrantyCard; } }
        public bool Print { get; private set; }
        /// <summary>
        /// New card built by the constructor in adding mode; it is handed to the view model once
        /// its id is set during load.
        /// </summary>
        Salary.WarrantyCards Card;
        /// <summary>
        /// Set after the new card is added to the context, so a second OK after a failed save does
        /// not add it again.
        /// </summary>
        bool IsAdded;
        public AddWarrantyCard(DatabaseEntities database, customers customer, int? warrantyCard = null)
        {
            InitializeComponent();
            ViewModel.Database = database;
            if (warrantyCard == null)
            {
                ViewModel.IsAddingMode = true;
                // Start and end both begin at the current time; the customer is set both as the
                // foreign key and as the navigation property.
                Card = new Salary.WarrantyCards() { fkCustomerId = customer.customerID, customers = customer, WarrantyStart = DateTime.Now, WarrantyEnd = DateTime.Now };
            }
            else
                Id = warrantyCard.Value;
            this.Loaded += AddBuys_Loaded;
        }

        private async void AddBuys_Loaded(object sender, RoutedEventArgs e)
        {
            await InitAsync();
        }

        private async System.Threading.Tasks.Task InitAsync()
        {
            try
            {
                ViewModel.Waiting = true;
                // Loading the company's products, with their categories, into the context lets the
                // combo box bind to Products.Local instead of to a separate list.
                await ViewModel.Database.Products.Include(x => x.ProductsCategories).Where(x => x.ProductsCategories.CompanyId == User.CompanyId).LoadAsync();
                ViewModel.Serials = await ViewModel.Database.vComponents.Where(x => x.CompanyId == User.CompanyId).ToListAsync();
                cmbModels.ItemsSource = ViewModel.Database.Products.Local;
                if (!ViewModel.IsAddingMode)
                    ViewModel.WarrantyCard = await ViewModel.Database.WarrantyCards.Include(x => x.WarrantyCardsComponents)
                        .SingleOrDefaultAsync(x => x.Id == Id);
                else
                {
                    // The new id is the largest existing id plus one, read at load time; an empty
                    // table starts at one.
                    Card.Id = (await ViewModel.Database.WarrantyCards.MaxAsync(x => (int?)x.Id) ?? 0) + 1;
                    // Customers whose type id is 6 get showBuyerInReport false; every other type
                    // gets true.
                    if (Card.customers.fkCustomerTypeID == 6)
                        Card.showBuyerInReport = false;
                    else
                        Card.showBuyerInReport = true;
                    ViewModel.WarrantyCard = Card;
                }
                ViewModel.AddPWarrantyPropertyChanged();
            }
            catch
            {
                // Any load failure reports a connection error and closes the dialog.
                DatabaseOperator.ConnectError();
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
            // Discards an unfinished grid edit before closing; changes already made to the context
            // are not saved here.
            grid.CancelEdit();
            Close();
        }
        async Task OnOK(bool print)
        {
            Print = print;
            // Nothing happens unless the grid's pending edit passes validation and commits.
            if (grid.CommitEdit())
            {
                ViewModel.Waiting = true;
                if (ViewModel.IsAddingMode && !IsAdded)
                {
                    ViewModel.Database.WarrantyCards.Add(ViewModel.WarrantyCard);
                    IsAdded = true;
                }
                // The dialog closes with DialogResult true only when the save succeeds; otherwise
                // it stays open with Waiting cleared so the user can retry.
                if (await DatabaseOperator.SaveDatabase(ViewModel.Database))
                {
                    DialogResult = true;
                    Close();
                }
                ViewModel.Waiting = false;
            }
        }

        private async void btnOK_Click(object sender, RoutedEventArgs e)
        {
            await OnOK(false);
        }

        private void Grid_CellValidating(object sender, GridViewCellValidatingEventArgs e)
        {
            // Only the Serial column is checked. Its value is a component id converted with
            // Convert.ToInt32, so a non-numeric entry lands in the catch below with the database
            // error message.
            if (e.Cell.Column.UniqueName == "Serial")
            {
                if (e.NewValue == null)
                {
                    e.IsValid = false;
                    e.ErrorMessage = "شماره وارد شده نامعتبر است";
                    return;
                }
                try
                {
                    var row = e.Row.DataContext as WarrantyCardsComponents;
                    var newId = Convert.ToInt32(e.NewValue);

                    // Other rows only, because the row being edited still holds its previous value.
                    if (ViewModel.WarrantyCard.WarrantyCardsComponents.Count(x => x != row && x.fkComponentId == newId) > 0)
                    {
                        e.IsValid = false;
                        e.ErrorMessage = "شماره وارد شده تکراری است";
                        return;
                    }

                    // Next, any stored card row other than this one (compared by Id) that already
                    // uses the component blocks it, and the message names that card's id.
                    var w = ViewModel.Database.WarrantyCardsComponents.FirstOrDefault(x => x.fkComponentId == newId && x.Id != row.Id);
                    if (w != null)
                    {
                        e.IsValid = false;
                        e.ErrorMessage = $"این محصول در کارت شماره {w.WarrantyCards.Id} ثبت شده است";
                    }
                }
                catch
                {
                    e.IsValid = false;
                    e.ErrorMessage = "خطا در ارتباط با پایگاه داده";
                }
            }
        }

        private void Grid_RowValidating(object sender, GridViewRowValidatingEventArgs e)
        {
            // A component id of 0 means no component was chosen, so the row is rejected with the
            // error attached to fkComponentId.
            if ((e.Row.DataContext as WarrantyCardsComponents).fkComponentId == 0)
            {
                e.IsValid = false;
                e.ValidationResults.Add(new GridViewCellValidationResult { PropertyName = "fkComponentId", ErrorMessage = "شماره کالا نامعتبر است" });
            }
        }

        private void BtnUpload_Click(object sender, RoutedEventArgs e)
        {
            // An existing image is replaced only after the user agrees; answering No keeps it.
            if (ViewModel.WarrantyCard.Card != null && ModernDialog.ShowMessage("فایل کارت موجود است؟ آیا می خواهید آن را جایگزین کنید؟",
                Title, MessageBoxButton.YesNo) == MessageBoxResult.No)
                return;
            var openFileDialog = new OpenFileDialog
            {
                Filter = "Image Files (*.jpg)|*.jpg",
                Title = "انتخاب تصویر",
            };
            if (openFileDialog.ShowDialog() == true)
            {
                try
                {
                    // The whole file is read into a byte array in one call, with its length cast
                    // to int, and stored on the card; it reaches the database on the next save.
                    using (var fileStream = openFileDialog.OpenFile())
                        using (var reader = new BinaryReader(fileStream))
                        ViewModel.WarrantyCard.Card = reader.ReadBytes((int)fileStream.Length);
                }
                catch (Exception ex)
                {
                    Alert.Show(ex.Message, Title, this);
                }
            }
        }

        private void BtnDownload_Click(object sender, RoutedEventArgs e)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog
            {
                Filter = "Image Files (*.jpg)|*.jpg",
                Title = "دانلود تصویر"
            };
            if (saveFileDialog.ShowDialog() == true)
            {
                try
                {
                    // Writes the stored image bytes unchanged to the chosen file.
                    using (var fileStream = saveFileDialog.OpenFile())
                        fileStream.Write(ViewModel.WarrantyCard.Card, 0, ViewModel.WarrantyCard.Card.Length);
                }
                catch (Exception ex)
                {
                    Alert.Show(ex.Message, Title, this);
                }
            }
        }

        private void grid_Deleted(object sender, GridViewDeletedEventArgs e)
        {

        }

        private async void btnOKAndPrint_Click(object sender, RoutedEventArgs e)
        {
            await OnOK(true);
        }

        private void grid_Deleting(object sender, GridViewDeletingEventArgs e)
        {
            // On Yes, each deleted row is removed from the context so the next save deletes it,
            // and a failure on any single row is ignored; on No, the grid deletion is cancelled.
            if (ModernDialog.ShowMessage("آیا از حذف محصول مطمئن هستید?", "کارت گارانتی", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                foreach (var item in e.Items)
                {
                    try
                    {
                        ViewModel.Database.WarrantyCardsComponents.Remove(item as WarrantyCardsComponents);
                    }
                    catch
                    {

                    }
                }
            }
            else
                e.Cancel = true;
        }
    }
}
