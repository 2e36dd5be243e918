/*
 * A dialog that creates a batch of cheques for one customer or edits an existing set of cheques,
 * all sharing one issue date, payee name, national number and cheque book. Each constructor picks
 * the mode and hooks Loaded, so InitAsync runs once the window is shown. InitAsync fills the
 * cheque-book list and the shared header fields. While rows are typed in, the grid pre-fills each
 * new row from the rows above it. OnOK copies the header onto every cheque and saves through the
 * window's own context.
 */
using FirstFloor.ModernUI.Windows.Controls;
using System;
using System.Windows;
using Salary.Classes;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Data.Entity;
using System.Globalization;
using Telerik.Windows.Controls.GridView;
using Salary.ViewModels.Database;

namespace Salary.Pages.Database
{
    /// <summary>
    /// Interaction logic for AddCheque.xaml
    /// </summary>
    public partial class AddCheque : ModernWindow
    {
        /// <summary>
        /// Primary keys of the cheques to edit. Set only by the list constructor; InitAsync uses it
        /// both to load the rows and to filter them.
        /// </summary>
        List<int> Ids;
        /// <summary>
        /// True only when built from a customer. It decides whether OnOK resets the notification
        /// flags and inserts rows, or only updates tracked ones.
        /// </summary>
        bool IsAddingMode;
        /// <summary>
        /// Comes from the customer when adding. When editing, InitAsync replaces it with the
        /// customer of the first loaded cheque.
        /// </summary>
        int CustomerId;
        public AddCheque(customers customer)
        {
            InitializeComponent();
            IsAddingMode = true;
            // An empty list gives the grid a collection to add rows to.
            ViewModel.Cheques = new List<Cheques>();
            CustomerId = customer.customerID;
            Loaded += AddCheque_Loaded;
        }

        /// <summary>
        /// Errors in any step show the connection error, and the finally block always clears the
        /// busy flag.
        /// </summary>
        private async Task InitAsync()
        {
            try
            {
                ViewModel.Waiting = true;
                cmbChequeBooks.ItemsSource = await db.ChequeBooks.Where(x => x.CompanyId == User.CompanyId).ToArrayAsync();
                if (!IsAddingMode)
                {
                    // Loading pulls the rows into db.Cheques.Local, where the context tracks them,
                    // so OnOK's changes are saved as updates.
                    await db.Cheques.Where(x => Ids.Contains(x.pkId)).LoadAsync();
                    // The header fields are shared across the set, so they are read from the first
                    // loaded cheque only.
                    Cheques f = db.Cheques.Local.FirstOrDefault();
                    if (f != null)
                    {
                        CustomerId = f.fkCustomerId;
                        ViewModel.IssueDate = f.IssueDate;
                        ViewModel.ChequeBookId = f.fkChequeBookId;
                        ViewModel.NationalNo = f.NationalNo;
                        ViewModel.Name = f.Name;
                    }
                    // In edit mode rows are added at the bottom and cannot be deleted from the
                    // grid.
                    grid.NewRowPosition = Telerik.Windows.Controls.GridView.GridViewNewRowPosition.Bottom;
                    grid.CanUserDeleteRows = false;

                    // This is a deferred filter over the local cache, so it is re-evaluated each
                    // time Cheques is enumerated.
                    ViewModel.Cheques= db.Cheques.Local.Where(x => Ids.Contains(x.pkId));
                }
                else
                {
                    ViewModel.IssueDate = DateTime.Now;
                }
                // The company name is shown in both modes. The cheque name and national code are
                // only defaults for new cheques.
                var g = await db.customers.Where(x => x.customerID == CustomerId).Select(x => new { x.CampanyName, x.ChequeNationalCode, x.ChequeName }).FirstOrDefaultAsync();
                ViewModel.CompanyName = g.CampanyName;
                if (IsAddingMode)
                {
                    ViewModel.Name = g.ChequeName;
                    ViewModel.NationalNo = g.ChequeNationalCode;
                }
            }
            catch (Exception) { DatabaseOperator.ConnectError(); }
            finally { ViewModel.Waiting = false; }
        }

        private async void AddCheque_Loaded(object sender, RoutedEventArgs e)
        {
            await InitAsync();
        }

        /// <summary>
        /// Edit-mode constructor. IsAddingMode keeps its default of false.
        /// </summary>
        public AddCheque(List<int> cheques)
        {
            InitializeComponent();
            Ids = cheques;
            Loaded += AddCheque_Loaded;
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }

        /// <summary>
        /// Records which OK button was pressed. It is set before saving, so it stays set even if
        /// the save fails.
        /// </summary>
        public bool Print { get; private set; }

        private async Task OnOK(bool print)
        {
            if (ViewModel.ChequeBookId == 0)
            {
                Alert.Show("دسته چک انتخاب نشده است", "", this);
                return;
            }
            Print = print;
            ViewModel.Waiting = true;
            // Header values overwrite the per-row values on every cheque in both modes.
            foreach (var item in Cheques)
            {
                if (IsAddingMode)
                {
                    item.IsPassed = false;
                    item.IsOneDayBeforeSentNotify = false;
                    item.IsTwoDayBeforeSentNotify = false;
                    item.IsSentNotify = false;
                    item.fkCustomerId = CustomerId;
                }
                item.IssueDate = ViewModel.IssueDate;
                item.Name = ViewModel.Name;
                item.NationalNo = ViewModel.NationalNo;
                item.fkChequeBookId = ViewModel.ChequeBookId;
            }
            if (IsAddingMode)
            {
                db.Cheques.AddRange(Cheques);
            }
            // If the save fails the window stays open, and the busy flag is cleared below.
            if (await DatabaseOperator.SaveDatabase(db))
            {
                DialogResult = true;
                Close();
            }
            ViewModel.Waiting = false;
        }

        private async void btnOK_Click_1(object sender, RoutedEventArgs e)
        {
            await OnOK(false);
        }

        private async void btnOKandPrint_Click(object sender, RoutedEventArgs e)
        {
            await OnOK(true);
        }

        public IEnumerable<Cheques> Cheques
        {
            get
            { return ViewModel.Cheques; }
        }
        /// <summary>
        /// One context per window. It tracks both loaded and added cheques until OnOK saves them.
        /// </summary>
        DatabaseEntities db = new DatabaseEntities();
        /// <summary>
        /// Fills a new row from the last row's amount and note. It guesses the date from the
        /// Persian-calendar spacing of the last two rows.
        /// </summary>
        private void grid_AddingNewDataItem(object sender, GridViewAddingNewEventArgs e)
        {
            Cheques newItem = new Cheques() { IsWarranty = false, Date = DateTime.Now, IssueDate = ViewModel.IssueDate };
            if (grid.Items.Count > 0)
            {
                var lastItem = grid.Items[grid.Items.Count - 1] as Cheques;
                newItem.Amount = lastItem.Amount;
                newItem.Explain = lastItem.Explain;
                if (grid.Items.Count > 1)
                {
                    var x = grid.Items[grid.Items.Count - 2] as Cheques;
                    PersianCalendar calendar = new PersianCalendar();
                    // The month gap is applied only when the last two rows fall on the same day of
                    // the month. For example, the 5th of months 3 and 4 gives s = 1, so the next
                    // row is the 5th of month 5. Otherwise the date stays DateTime.Now.
                    if (calendar.GetDayOfMonth(lastItem.Date) == calendar.GetDayOfMonth(x.Date))
                    {
                        int s = calendar.GetMonth(lastItem.Date) - calendar.GetMonth(x.Date);
                        // This wraps across the year end: months 12 then 1 give 1 - 12 = -11, and
                        // adding 12 gives 1.
                        if (s < 0)
                            s += 12;
                        newItem.Date = calendar.AddMonths(lastItem.Date, s);
                    }
                }
                else
                {
                    // With a single previous row, the new row repeats its date.
                    newItem.Date = lastItem.Date;
                }
            }
            e.NewObject = newItem;
            grid.CurrentColumn = grid.Columns[0];
        }
    }
}
