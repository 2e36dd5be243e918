/*
 * Edits one month's tax rows for the current company's people. On load it picks the given year and
 * month, or else the previous Persian-calendar month. It then opens a fresh context, loads the
 * company's people and their tax rows for that month, and binds the grid to the local Tax
 * collection. Rows can be added by hand or rebuilt from the tax computation view, but nothing is
 * written until OK passes its checks and saves. A static Instance lets TaxPersonNameConverter look
 * up names among the loaded people.
 */
using FirstFloor.ModernUI.Windows.Controls;
using Salary.Classes;
using Salary.Models.WorkTime;
using Salary.ViewModels.Salaries;
using System;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Salary.Pages.SalaryPages
{
    /// <summary>
    /// Interaction logic for AddTax.xaml
    /// </summary>
    public partial class AddTax : ModernWindow
    {
        /// <summary>
        /// Replaced on every LoadData call, so unsaved changes in the previous context are dropped.
        /// </summary>
        private WorkTimeDatabaseEntities db;
        private int? Year;
        private int? Month;
        /// <summary>
        /// Backed by the context's local cache, so it holds only the people LoadData loaded.
        /// </summary>
        public ObservableCollection<tbl_Persons> Persons { get { return db.tbl_Persons.Local; } }
        /// <summary>
        /// Set in the constructor and cleared on OK or cancel. While it is null,
        /// TaxPersonNameConverter returns null.
        /// </summary>
        public static AddTax Instance { get; private set; }
        public AddTax(int? year = null, int? month = null)
        {
            InitializeComponent();
            Year = year;
            Month = month;
            this.Loaded += Form_Loaded;
            Instance = this;
        }
        private async void Form_Loaded(object sender, RoutedEventArgs e)
        {
            await InitAsync();
        }
        async private Task InitAsync()
        {
            // Month is read whenever Year has a value, so a caller that passes a year must also
            // pass a month or Month.Value throws.
            if (this.Year.HasValue)
            {
                ViewModel.Year = Year.Value;
                ViewModel.Month = Month.Value;
            }
            else
            {
                PersianCalendar calendar = new PersianCalendar();
                ViewModel.Year = calendar.GetYear(DateTime.Now);
                // Steps back one month. For example, in month 1 of year Y the result is 0, which
                // becomes month 12 of year Y - 1.
                ViewModel.Month = calendar.GetMonth(DateTime.Now) - 1;
                if (ViewModel.Month == 0)
                {
                    ViewModel.Month = 12;
                    ViewModel.Year--;
                }
            }

            await LoadData();
        }

        async private Task LoadData()
        {
            try
            {
                ViewModel.Busy = true;
                try
                {
                    db = new WorkTimeDatabaseEntities();
                    await db.tbl_Persons.Where(x => x.CompanyId == User.CompanyId).LoadAsync();
                    // Built from the locally loaded people, so the tax query below loads only rows
                    // that belong to this company's people.
                    var ids = db.tbl_Persons.Local.Select(x => x.pkID);
                    await db.Tax.Where(x => x.Year == ViewModel.Year && x.Month == ViewModel.Month && ids.Contains(x.PersonId)).LoadAsync();
                    ViewModel.Taxes = db.Tax.Local;
                }
                catch (Exception ex)
                {
                    DatabaseOperator.ConnectError(null, null);
                    // A failed load reports the connection error and closes the window.
                    this.Close();
                }
            }
            finally
            {
                ViewModel.Busy = false;
            }

        }

        private async void btnOK_Click_1(object sender, RoutedEventArgs e)
        {
            // Only active people are checked for a missing tax row, so inactive people may be
            // absent without any prompt.
            var persons = db.tbl_Persons.Where(x => x.IsActive && x.CompanyId == User.CompanyId).Select(x => new { x.pkID, x.FullName }).ToArray();
            var taxPersonIds = ViewModel.Taxes.OrderBy(x => x.PersonId).Select(x => x.PersonId).ToArray();
            // An empty tax list ends the handler silently, without saving or closing.
            if (taxPersonIds.Length == 0)
                return;

            foreach (var person in persons)
            {
                // Each active person without a row triggers a Yes/No prompt, and the first No
                // cancels the save.
                if (!taxPersonIds.Contains(person.pkID)
                    && ModernDialog.ShowMessage(person.FullName + " در لیست مالیات وجود ندارد. آیا ادامه می\u200Cدهید؟", "", MessageBoxButton.YesNo) == MessageBoxResult.No)
                    return;
            }

            // PersonId must be unique within the month. Any repeated id shows the affected
            // people's names and stops before saving.
            var duplicatePersonIds = ViewModel.Taxes.GroupBy(x => x.PersonId).Where(x => x.Count() > 1).Select(x => x.Key).ToArray();
            var duplicatePersons = db.tbl_Persons.Where(x => duplicatePersonIds.Contains(x.pkID)).Select(x => new { x.FullName, x.pkID }).ToArray();
            if (duplicatePersonIds.Count() > 0)
            {
                var message = new StringBuilder("افراد زیر بیش از دوبار در لیست وارد شده اند:");
                message.AppendLine();
                foreach (var id in duplicatePersonIds)
                {
                    message.AppendLine(duplicatePersons.First(x => x.pkID == id).FullName);
                }
                Alert.Show(message.ToString(), "", this);
                return;
            }

            // If the save fails, the window stays open and Instance remains set.
            var res = await DatabaseOperator.SaveDatabase(db);
            if (!res) return;

            this.DialogResult = true;
            Instance = null;
            this.Close();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            Instance = null;
            this.Close();
        }

        private void BtnAdd_Click(object sender, RoutedEventArgs e)
        {
            // The selection dialog shares this context. Each chosen person gets a new Tax row for
            // the displayed year and month, added to the context but not saved.
            GetFromExcel window = new GetFromExcel(db, "افزودن دستی", false);

            if (window.ShowDialog() == true)
            {
                try
                {
                    var persons = window.Persons;
                    DatabaseOperator.GetStartEndDate(ViewModel.Year, ViewModel.Month, out DateTime startDate, out DateTime endDate);
                    foreach (var item in persons)
                    {
                        // First throws if a chosen person is not among the locally loaded people.
                        // The exception is shown as an alert, and rows added before it stay in the
                        // context.
                        var selEmp = db.tbl_Persons.Local.First(x => x.pkID == item.pkID);

                        var obj = new Tax(true)
                        {

                            Month = ViewModel.Month,
                            PersonId = item.pkID,
                            Year = ViewModel.Year,
                        };

						db.Tax.Add(obj);
                    }

                }
                catch (Exception ex)
                {
                    Alert.Show(ex.Message, "افزودن فرد به لیست مالیات", this);
                }
            }
        }

        private void grid_Deleting(object sender, Telerik.Windows.Controls.GridViewDeletingEventArgs e)
        {
            // Answering No cancels the grid's row deletion; otherwise the row is deleted as usual.
            var alert = ModernDialog.ShowMessage("آیا از حذف ردیف مطمئن هستید?", "", MessageBoxButton.YesNo);
            if (alert == MessageBoxResult.No)
            {
                e.Cancel = true;
                return;
            }
        }

        private async void BtnCalc_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                try
                {
                    // Reloading creates a new context, so unsaved manual edits are discarded
                    // before recomputing. LoadData's finally clears Busy, which is why Busy is set
                    // again here.
                    await LoadData();
                    ViewModel.Busy = true;

                    // Computing requires insurance totals for the same month. Without them the
                    // rows are left unchanged.
                    var checkCompute = await db.vInsuranceTotal.AnyAsync(x => x.Month == ViewModel.Month && x.Year == ViewModel.Year);
                    if (checkCompute == false)
                    {
                        Alert.Show("برای این ماه لیست بیمه محاسبه نشده است", "", this);
                        ViewModel.Busy = false;
                        return;
                    }
                    var ids = db.tbl_Persons.Local.Select(x => x.pkID);
                    // The month's existing rows are marked for removal and replaced with one row
                    // per vTaxCompute entry, mapped by TaxMapper. The database changes only when
                    // OK saves.
                    var forDelete = db.Tax.Where(x => x.Year == ViewModel.Year && x.Month == ViewModel.Month && ids.Contains(x.PersonId)).AsEnumerable();
                    db.Tax.RemoveRange(forDelete);

                    var taxItems = await db.vTaxCompute.Where(x => x.Month == ViewModel.Month && x.Year == ViewModel.Year && ids.Contains(x.PersonId)).ToArrayAsync();
                    foreach (var tax in taxItems)
                    {
						db.Tax.Add(TaxMapper.ToTax(tax));
                    }

                }
                catch
                {
                    DatabaseOperator.ConnectError(null, null);
                }

            }
            finally
            {
                ViewModel.Busy = false;
            }
        }
    }

    public class TaxPersonNameConverter : IValueConverter
    {
        /// <summary>
        /// Maps a person id to that person's full name through the open AddTax window. A null value
        /// or no open window gives null, and an id missing from Persons makes First throw.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null) return null;
            int val = (int)value;
            if (AddTax.Instance == null || AddTax.Instance.Persons == null) return null;
            return AddTax.Instance.Persons.First(x => x.pkID == val).FullName;
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Display only; an edited name is never converted back to an id.
            return null;
        }
    }
}
