/*
 * Creates or edits a formal sales invoice, or a return on sales, and its line items, using a
 * DatabaseEntities context that the caller supplies. The customer constructor builds a new header
 * with the tax and toll coefficients for the current date. The id constructor only stores the id,
 * and InitAsync loads that header once the window is Loaded. InitAsync also fills the goods,
 * pattern, payment and agreement lists, and keeps the coefficients in step with the invoice date.
 * OnOK commits grid edits and, on the first save of a new invoice, assigns a shown number and adds
 * the header. It then saves, and for one company it records a tax invoice number afterwards.
 */
using FirstFloor.ModernUI.Windows.Controls;
using Salary.Classes;
using Salary.Classes.Aggregates;
using Salary.ViewModels.Database;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Entity;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace Salary.Pages.Database
{
    /// <summary>
    /// Interaction logic for AddFactor.xaml
    /// </summary>
    public partial class AddFactor : DevExpress.Xpf.Core.ThemedWindow
    {
        /// <summary>
        /// Shared context from the caller. Rows added or removed here reach the database only when
        /// SaveDatabase runs on it.
        /// </summary>
        DatabaseEntities db;
        /// <summary>
        /// True only from the customer constructor. The id constructor leaves it false, so
        /// InitAsync loads the header by Id.
        /// </summary>
        bool IsAddingMode;
        /// <summary>
        /// Set once the new header is in the context. A second OK after a failed save then skips
        /// fetching another shown number and adding the header again.
        /// </summary>
        bool IsAdded;
        int Id;

        /// <summary>
        /// Lets the caller see, after the dialog closes, whether OK and print was chosen.
        /// </summary>
        public bool Print { get; private set; }
        public FormalFactorHeaders Factor { get; private set; }

        public AddFactor(DatabaseEntities database, customers customer, bool isReturnOnSales)
        {
            InitializeComponent();
            IsAddingMode = true;
            BtnGetTaxId.IsEnabled = false;
            db = database;
            // GetTaxCoef gives the tax and toll coefficients in force on the given date. The same
            // call runs again whenever the invoice date changes.
            var (taxCoef, rollCoef) = Classes.DatabaseOperator.GetTaxCoef(DateTime.Now);
            var newFactor = new FormalFactorHeaders()
            {
                AvarezCoef = rollCoef,
                taxCoef = taxCoef,
                Date = DateTime.Now,
                customers = customer,
                fkCustomerId = customer.customerID,
                IsReturnInvoice = isReturnOnSales,
                PaymentType = 2,
                InvoicePattern = 1
            };
            ViewModel.Factor = newFactor;
            // Lookups and footer setup wait for Loaded, so they run against the finished controls.
            Loaded += AddFactor_Loaded;
        }
        public AddFactor(DatabaseEntities database, int factor)
        {
            InitializeComponent();
            db = database;
            Id = factor;
            Loaded += AddFactor_Loaded;
        }

        private async void AddFactor_Loaded(object sender, RoutedEventArgs e)
        {
            await InitAsync();
            // Uses the return-on-sales caption only when the header is a return. A null Factor,
            // left by a failed load, gets the sales caption.
            Title = ViewModel.Factor?.IsReturnInvoice == true ? "فاکتور برگشت از فروش" : "فاکتور فروش";
        }

        async Task InitAsync()
        {
            try
            {
                ViewModel.Waiting = true;
                cmdGoods.ItemsSource = await db.FormalGoods.Where(x => x.CompanyId == Classes.User.CompanyId).ToArrayAsync();
                cmbPattern.ItemsSource = await db.tInvoicePattern.ToArrayAsync();
                cmbPayment.ItemsSource = await db.tInvoicePaymentType.ToArrayAsync();
                if (!IsAddingMode)
                {
                    // For an unknown Id this yields null, and the next line then throws into the
                    // catch below.
                    var factor = await db.FormalFactorHeaders.FirstOrDefaultAsync(x => x.Id == Id);
                    // The footer takes the coefficients stored on the header rather than today's,
                    // so an existing invoice totals as it was saved.
                    totalFooter.RollCoef = factor.AvarezCoef;
                    totalFooter.TaxCoef = factor.taxCoef;
                    ViewModel.Factor = factor;
                }
                else
                {
                    totalFooter.RollCoef = ViewModel.Factor.AvarezCoef;
                    totalFooter.TaxCoef = ViewModel.Factor.taxCoef;
                }

                #region Get Invoices for Customer

                // Agreements come from a separate database context, which is created here and not
                // kept in a field.
                WorkTimeDatabaseEntities workTimeDB = new();
                // Offers only agreements whose principal belongs to the invoice's customer.
                // BtnCalculate_Click searches this same array.
                cmbAgreement.ItemsSource = await workTimeDB.tAgreements.Where(x => x.tPrincipals.CustomerId == ViewModel.Factor.fkCustomerId).ToArrayAsync();
                // When Date changes, the coefficients for the new date are written to both the
                // header and the footer, so the totals follow the date.
                ViewModel.Factor.AddPropertyChangedInstance((s, e) =>
                {
                    if (e.PropertyName == nameof(ViewModel.Factor.Date))
                    {
                        var coefs = Classes.DatabaseOperator.GetTaxCoef(ViewModel.Factor.Date);
                        ViewModel.Factor.taxCoef = coefs.TaxCoef;
                        ViewModel.Factor.AvarezCoef = coefs.TollCoef;
                        totalFooter.RollCoef = coefs.TollCoef;
                        totalFooter.TaxCoef = coefs.TaxCoef;
                    }
                }, true);

                #endregion
            }
            catch
            {
                // Any failure while loading is reported as a connection error, and the window
                // closes without setting DialogResult.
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

        /// <summary>
        /// Both OK buttons share this path. The print argument only sets Print for the caller.
        /// </summary>
        private async Task OnOK(bool print)
        {
            Print = print;
            Factor = ViewModel.Factor;
            // If a pending grid edit can't be committed, nothing is saved and the window stays
            // open.
            if (grid.CommitEdit())
            {
                // A description that holds any OtherLetter character, the Unicode category of
                // Persian letters, goes through ConvertNumbersToPersian. For example, "خدمات 12"
                // is passed through it, but "Item 12" and null are left alone.
                foreach (var item in ViewModel.Factor.FormalFactors)
                {
                    bool containsPersian = false;
                    var description = item.Description;
                    for (int i = 0; i < (description?.Length ?? 0); i++)
                    {
                        if (char.GetUnicodeCategory(description[i]) == UnicodeCategory.OtherLetter)
                        {
                            containsPersian = true;
                            break;
                        }
                    }
                    if (containsPersian)
                        item.Description = DatabaseOperator.ConvertNumbersToPersian(item.Description);
                }
                ViewModel.Waiting = true;
                // Every save clears both tax flags, so an edited invoice again counts as not sent
                // and not confirmed.
                ViewModel.Factor.IsSentToTax = false;
                ViewModel.Factor.IsConfirmedTax = false;
                if (IsAddingMode && !IsAdded)
                {
                    // The procedure returns the shown number for this invoice kind and company. It
                    // runs before Add, so the header is inserted already carrying that number.
                    var shownId = await db.Database.SqlQuery<int>("EXECUTE [dbo].[GetformalFactorsId] @p0,@p1", ViewModel.Factor.IsReturnInvoice, User.CompanyId).SingleAsync();
                    ViewModel.Factor.ShownId = shownId;
                    db.FormalFactorHeaders.Add(ViewModel.Factor);
                    IsAdded = true;
                }
                // On a false result the window stays open with IsAdded still true, so pressing OK
                // again only retries the save.
                if (await Classes.DatabaseOperator.SaveDatabase(db))
                {
                    // Runs only for company id 2 and only when this dialog added the header. The
                    // second save is needed because the header's Id, which the new row points to,
                    // exists only after the first save.
                    if (User.CompanyId == 2 && IsAdded)
                    {
                        AddTaxIdToDatabase();
                        await Classes.DatabaseOperator.SaveDatabase(db);
                    }
                    DialogResult = true;
                    Close();
                }
                // Runs after Close as well as after a failed save.
                ViewModel.Waiting = false;
            }
        }

        /// <summary>
        /// The tax subject the invoice's own tax number is stored under: Return for a return on
        /// sales, Normal otherwise, as the send window looks it up by the type it sends.
        /// </summary>
        int TaxTypeId => (int)(ViewModel.Factor.IsReturnInvoice ? OMEGA.TaxCollection.TaxInvoiceTypes.Return : OMEGA.TaxCollection.TaxInvoiceTypes.Normal);

        /// <summary>
        /// Builds TaxData from the current company's memory id, key and certificate, then asks it
        /// for an internal number and a tax number for the invoice date. Both go into a
        /// tTaxInvoiceNumbers row linked to the header under TaxTypeId. The row is only queued in
        /// the context until the next SaveDatabase.
        /// </summary>
        private void AddTaxIdToDatabase()
        {
            var company = User.CurrentCompany;
            var data = new OMEGA.TaxCollection.TaxData(company.TaxMemoryId, company.PrivateKeyBase64, company.CertificateBase64);
            var (Internal, Tax) = data.GetInvoiceNumber(ViewModel.Factor.Date);
            var newItem = new tTaxInvoiceNumbers()
            {
                fkHeaderId = ViewModel.Factor.Id,
                fkTypeId = TaxTypeId,
                InternalInvoiceNumber = Internal,
                TaxId = Tax
            };
            db.tTaxInvoiceNumbers.Add(newItem);
        }

        private async void btnOK_Click_1(object sender, RoutedEventArgs e)
        {
            await OnOK(false);
        }

        private void grid_AddingNewDataItem(object sender, GridViewAddingNewEventArgs e)
        {
            var grid = e.OwnerGridViewItemsControl;
            // A new row starts editing in the first column, with the keyboard input language
            // switched to fa-IR.
            grid.CurrentColumn = grid.Columns[0];
            System.Windows.Input.InputLanguageManager.Current.CurrentInputLanguage = new CultureInfo("fa-IR");
        }

        private async void btnOKandPrint_Click(object sender, RoutedEventArgs e)
        {
            await OnOK(true);
        }

        private void grid_CellEditEnded(object sender, GridViewCellEditEndedEventArgs e)
        {
            try
            {
                var formalRow = e.Cell.DataContext as Salary.FormalFactors;
                // When a good is picked, the row's Phi takes that good's SellPhi, and a null
                // SellPhi leaves Phi unchanged. Any error here, such as First finding no good, is
                // swallowed.
                if (e.Cell.Column.UniqueName == "Goods")
                {
                    if (e.NewData != null)
                    {
                        var goodsPhi = db.FormalGoods.Where(x => x.Id == formalRow.fkGoodId).Select(x => x.SellPhi).First();
                        if (goodsPhi.HasValue)
                        {
                            formalRow.Phi = goodsPhi.Value;
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Updates the footer's coefficient and rebinds the grid so the totals are recomputed with
        /// it.
        /// </summary>
        private void Tax_ValueChanged(object sender, Telerik.Windows.RadRoutedEventArgs e)
        {
            if (tax.Value.HasValue)
            {
                totalFooter.TaxCoef = tax.Value.Value;
                grid.Rebind();
            }
        }

        private void Roll_ValueChanged(object sender, Telerik.Windows.RadRoutedEventArgs e)
        {
            if (roll.Value.HasValue)
            {
                totalFooter.RollCoef = roll.Value.Value;
                grid.Rebind();
            }
        }

        /// <summary>
        /// Rows leave the context only after a Yes, and No cancels the grid deletion. A Remove that
        /// throws, for example on a row the context isn't tracking, is ignored.
        /// </summary>
        private void grid_Deleting(object sender, GridViewDeletingEventArgs e)
        {
            var res = ModernDialog.ShowMessage("آیا از حذف ردیف مطمئن هستید?", "فاکتور رسمی", MessageBoxButton.YesNo);
            if (res == MessageBoxResult.Yes)
            {
                foreach (var item in e.Items)
                {
                    try
                    {
                        db.FormalFactors.Remove(item as Salary.FormalFactors);
                    }
                    catch { }
                }
            }
            else e.Cancel = true;
        }

        /// <summary>
        /// Asks whether the tax system rejected the invoice's tax number with error 300101 before
        /// replacing that number.
        /// </summary>
        private async void BtnGetInvoice_Click(object sender, RoutedEventArgs e)
        {
            var opt = new DialogParameters
            {
                CancelButtonContent = "لغو",
                OkButtonContent = "تایید",
                Content = "آیا در هنگام ارسال به سامانه مودیان با خطای کد ۳۰۰۱۰۱ با عنوان" + Environment.NewLine
                          + "مقدار فیلد «شماره مالیاتی صورتحساب» با اطلاعات سامانه منطبق نیست." + Environment.NewLine
                          + "دریافت کرده‌اید؟",
                Header = "تغییر شماره مالیاتی",
                DefaultFocusedButton = ResponseButton.Cancel,
                Closed = (ss, ee) =>
                {
                    // Confirming drops the invoice's own tax numbers (Normal, or Return for a
                    // return) and creates new ones; both changes take effect only on the next save.
                    if (ee.DialogResult ?? false)
                    {
                        // Only rows of this header's own TaxTypeId are removed. Rows of other
                        // types are kept.
                        var item = from i in db.tTaxInvoiceNumbers
                                   where i.fkTypeId == TaxTypeId && i.fkHeaderId == ViewModel.Factor.Id
                                   select i;
                        db.tTaxInvoiceNumbers.RemoveRange(item);
                        AddTaxIdToDatabase();
                    }
                }
            };
            RadWindow.Confirm(opt);
        }

        /// <summary>
        /// Works only when an agreement with a positive id is chosen. It prompts for a percentage
        /// of project progress and sets the row's Phi to that share of the agreement price,
        /// truncated to long. For example, 25 with a price of 1,000,000 gives 250,000. Input that
        /// isn't an integer leaves Phi unchanged.
        /// </summary>
        private void BtnCalculate_Click(object sender, RoutedEventArgs e)
        {
            var id = ViewModel.Factor.AgreementId;
            if (id.HasValue)
            {
                if (id.Value > 0)
                {
                    var row = (sender as Button).CommandParameter as Salary.FormalFactors;
                    RadWindow.Prompt(new DialogParameters()
                    {
                        Content = "درصد پیشرفت پروژه",
                        CancelButtonContent = "لغو",
                        OkButtonContent = "تایید",
                        Closed = (ss, ee) =>
                        {
                            if (ee.DialogResult == true)
                            {
                                if (int.TryParse(ee.PromptResult, out int percentDone))
                                {
                                    // Looks up the agreement in the array that InitAsync bound to
                                    // cmbAgreement.
                                    var agreement = (cmbAgreement.ItemsSource as tAgreements[]).FirstOrDefault(x => x.Id == ViewModel.Factor.AgreementId);
                                    var newPhi = (long)(((double)percentDone / 100) * agreement.AgreementPrice);
                                    row.Phi = newPhi;
                                }
                            }
                        }
                    });
                }
            }
        }
    }
}
