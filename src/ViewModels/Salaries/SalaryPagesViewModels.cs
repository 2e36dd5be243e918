/*
 * View models for the salary pages: insurance, tax and agreement totals, principals, payments,
 * holidays, and the add-insurance and add-submission forms. Every property setter returns early
 * when the new value equals the old one, and otherwise raises PropertyChanged so bindings refresh.
 * Most loaders follow one pattern: set the busy flag, query an entity view filtered by
 * Classes.User.CompanyId without change tracking, assign the resulting array, send any exception
 * to Classes.DatabaseOperator.ConnectError, then clear the flag. InsuranceListViewModel creates
 * its context only in LoadData, so LoadData must run before the other loaders. HolidaysViewModel
 * instead loads tracked rows and stages adds and removals on its context.
 */
using FirstFloor.ModernUI.Presentation;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using TObject = System.Collections.Generic.IEnumerable<System.DateTime>;

namespace Salary.ViewModels.Salaries
{
    /// <summary>
    /// Insurance, tax and agreement data for one company, all read through a single shared context.
    /// That context is created by LoadData and reused by every other loader and by FillHierarchy.
    /// </summary>
    class InsuranceListViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Stays null until LoadData runs. A loader called earlier throws a NullReferenceException,
        /// and its catch reports that as a connection error.
        /// </summary>
        private WorkTimeDatabaseEntities _database;

        public WorkTimeDatabaseEntities Database
        {
            get { return _database; }
            private set
            {
                // Arrays compare by reference here. Each load produces a new array, so assigning a
                // reloaded result always raises PropertyChanged, even when the contents are the
                // same.
                if (Equals(_database, value))
                {
                    return;
                }
                _database = value;
                OnPropertyChanged(nameof(Database));
            }
        }

        /// <summary>
        /// Set to true at the start of every loader and back to false at its end, so the view can
        /// show progress while a query runs.
        /// </summary>
        private bool _busy;

        public bool Busy
        {
            get { return _busy; }
            set
            {
                if (_busy == value)
                {
                    return;
                }

                _busy = value;
                OnPropertyChanged(nameof(Busy));
            }
        }

        /// <summary>
        /// Month-level insurance rows from LoadData. FillHierarchy attaches their sub-rows one row
        /// at a time, on demand.
        /// </summary>
        private vInsuranceTotal[] _insuranceTotals;

        public vInsuranceTotal[] InsuranceTotals
        {
            get { return _insuranceTotals; }
            set
            {
                if (Equals(_insuranceTotals, value))
                {
                    return;
                }
                _insuranceTotals = value;
                OnPropertyChanged(nameof(InsuranceTotals));
            }
        }


        /// <summary>
        /// Flat list of sub-insurance rows filled by LoadInsuranceDetailData.
        /// </summary>
        private vSubInsurance[] _insuranceDetail;

        public vSubInsurance[] InsuranceDetail
        {
            get { return _insuranceDetail; }
            set
            {
                if (Equals(_insuranceDetail, value))
                {
                    return;
                }
                _insuranceDetail = value;
                OnPropertyChanged(nameof(InsuranceDetail));
            }
        }

        /// <summary>
        /// Tax totals filled by LoadTaxData. TaxDetails below holds the row-level counterpart.
        /// </summary>
        private vTaxTotal[] _taxTotals;

        public vTaxTotal[] TaxTotals
        {
            get { return _taxTotals; }
            set
            {
                if (Equals(_taxTotals, value))
                {
                    return;
                }
                _taxTotals = value;
                OnPropertyChanged(nameof(TaxTotals));
            }
        }
        private vTax[] _taxDetails;

        public vTax[] TaxDetails
        {
            get { return _taxDetails; }
            set
            {
                if (Equals(_taxDetails, value))
                {
                    return;
                }
                _taxDetails = value;
                OnPropertyChanged(nameof(TaxDetails));
            }
        }


        /// <summary>
        /// Agreement rows filled by LoadAgreementData. The grid's invoice and remainder columns are
        /// computed from these rows.
        /// </summary>
        private vInsuraceAgreementTotal[] _agreementTotals;

        public vInsuraceAgreementTotal[] AgreementTotals
        {
            get { return _agreementTotals; }
            set
            {
                if (Equals(_agreementTotals, value))
                {
                    return;
                }
                _agreementTotals = value;
                OnPropertyChanged(nameof(AgreementTotals));
            }
        }


        /// <summary>
        /// Display rows built by LoadPrincipals, each pairing a principal with a customer number
        /// found through a second database.
        /// </summary>
        private Principals[] _principals;

        public Principals[] Principals
        {
            get { return _principals; }
            set
            {
                if (Equals(_principals, value))
                {
                    return;
                }

                _principals = value;
                OnPropertyChanged(nameof(Principals));
            }
        }

        /// <summary>
        /// Starts as an empty collection, so bindings see a non-null collection before anything is
        /// assigned.
        /// </summary>
        private ObservableCollection<vSubInsuranceTotal> _selectedInsurances = new ObservableCollection<vSubInsuranceTotal>();

        public ObservableCollection<vSubInsuranceTotal> SelectedInsurances
        {
            get { return _selectedInsurances; }
            set
            {
                if (Equals(_selectedInsurances, value))
                {
                    return;
                }

                _selectedInsurances = value;
                OnPropertyChanged(nameof(SelectedInsurances));
            }
        }

        /// <summary>
        /// Must run before the other loaders, because it is the only place the shared context is
        /// created.
        /// </summary>
        public async Task LoadData()
        {
            try
            {
                Busy = true;
                // Replaces the context on every call, so later loaders query through the newest
                // instance.
                Database = new WorkTimeDatabaseEntities();
                // AsNoTracking returns rows that the context does not track. Edits to these rows
                // are therefore not picked up by a later save through this context.
                var data = await Database.vInsuranceTotal.Where(x=>x.CompanyId == Classes.User.CompanyId).AsNoTracking().ToArrayAsync();
                InsuranceTotals = data;
            }
            catch
            {
                // The catch-all covers every failure, including a null context, and reports it
                // through the same connection-error handler with null arguments.
                Classes.DatabaseOperator.ConnectError(null, null);
            }
            finally
            {
                Busy = false;
            }

        }

        /// <summary>
        /// Reuses the context from LoadData rather than creating one.
        /// </summary>
        public async Task LoadTaxData()
        {
            try
            {
                Busy = true;
                var data = await Database.vTaxTotal.Where(x=>x.CompanyId == Classes.User.CompanyId).AsNoTracking().ToArrayAsync();
                TaxTotals = data;
            }
            catch
            {
                Classes.DatabaseOperator.ConnectError(null, null);
            }
            finally
            {
                Busy = false;
            }

        }

        public async Task LoadTaxDetailData()
        {
            try
            {
                Busy = true;
                var data = await Database.vTax.Where(x => x.CompanyId == Classes.User.CompanyId).AsNoTracking().ToArrayAsync();
                TaxDetails = data;
            }
            catch
            {
                Classes.DatabaseOperator.ConnectError(null, null);
            }
            finally
            {
                Busy = false;
            }
        }

        public async Task LoadInsuranceDetailData()
        {
            try
            {
                Busy = true;
                var data = await Database.vSubInsurance.Where(x=>x.CompanyId == Classes.User.CompanyId).AsNoTracking().ToArrayAsync();
                InsuranceDetail = data;
            }
            catch
            {
                Classes.DatabaseOperator.ConnectError(null, null);
            }
            finally
            {
                Busy = false;
            }
        }

        /// <summary>
        /// Reads principals through the shared context and customers through a new DatabaseEntities
        /// instance, then joins the two in memory.
        /// </summary>
        public async Task LoadPrincipals()
        {
            try
            {
                Busy = true;
                var mainDb = new DatabaseEntities();
                var data = await Database.tPrincipals.Where(x=>x.CompanyId == Classes.User.CompanyId).AsNoTracking().ToArrayAsync();
                var principals = data;

                // Only principals that have a CustomerId take part in the customer lookup. The
                // others keep the placeholder number.
                var ids = (from x in principals where x.CustomerId != null select x.CustomerId).ToArray();
                var items = new List<Principals>();

                var customers = new vCustomersShort[0];
                // Skips the second query when no principal has a customer. The empty array then
                // makes every lookup below return null.
                if (ids.Length != 0)
                {
                    // ids.Contains is translated into a SQL IN list. The query is also limited to
                    // customers of the current company.
                    customers = await mainDb.vCustomersShort.Where(x => x.MasterComanyId == Classes.User.CompanyId && ids.Contains(x.customerID)).ToArrayAsync();
                }

                foreach (var item in principals)
                {
                    // Zero marks a missing number. For example, CustomerId 7 with CustomerNo 1203
                    // yields "1203", while a null CustomerId, or a customer not found, leaves 0
                    // and shows the placeholder text. A customer whose CustomerNo really is 0 also
                    // shows the placeholder.
                    var customerNumber = 0;

                    if (item.CustomerId != null)
                    {
                        var customer = customers.FirstOrDefault(x => x.customerID == (int)item.CustomerId);

                        if (customer != null)
                        {
                            customerNumber = customer.CustomerNo;
                        }
                    }

                    // CustomerNo is a string, so one column can hold either a number or the fixed
                    // placeholder text.
                    items.Add(new Principals
                    {
                        Id = item.Id,
                        Name = item.Name,
                        CustomerNo = customerNumber == 0 ? "ندارد" : customerNumber.ToString()
                    });
                }

                Principals = items.ToArray();
            }
            catch (Exception)
            {
                Classes.DatabaseOperator.ConnectError(null, null);
            }
            finally
            {
                Busy = false;
            }
        }

        /// <summary>
        /// Loads the agreement rows and also configures the passed grid. Two expression columns
        /// compute invoiced totals and remainders, and the IsActive column filter is preset.
        /// </summary>
        public async Task LoadAgreementData(Telerik.Windows.Controls.RadGridView grid)
        {

            try
            {
                Busy = true;

                var data = await Database.vInsuraceAgreementTotal.Where(x=>x.CompanyId == Classes.User.CompanyId).AsNoTracking().ToArrayAsync();
                AgreementTotals = data;

                // Unlike the other queries, this one runs synchronously with ToArray on a second
                // context. It loads all invoice totals for the company into memory so the column
                // expressions can search them.
                var supDb = new DatabaseEntities();
                var invoices = (from x in supDb.FormalFactorTotalAgreement
                                where x.MasterComanyId == Classes.User.CompanyId
                                select x).AsNoTracking().ToArray();

                // Finds the first invoice total whose AgreementId matches the row. FirstOrDefault
                // on a long yields 0 when there is none, so an agreement with no invoices shows 0.
                System.Linq.Expressions.Expression < Func<vInsuraceAgreementTotal, long>> totalExpressionFunc =
                    (x => invoices.Where(a => a.AgreementId == x.AgreementId).Select(a => a.Total).FirstOrDefault());

                ((Telerik.Windows.Controls.GridViewExpressionColumn)grid.Columns["totalInvoicesCol"]).Expression =
                    totalExpressionFunc;

                // Remainder is the agreement price minus that invoice total. Example: a price of
                // 500000 with an invoice total of 200000 gives 300000, and with no invoice the
                // full 500000 remains.
                System.Linq.Expressions.Expression<Func<vInsuraceAgreementTotal, long>>
                    remindExpressionFunc =
                        (x => x.AgreementPrice - invoices.Where(a => a.AgreementId == x.AgreementId).Select(a => a.Total).FirstOrDefault());

                ((Telerik.Windows.Controls.GridViewExpressionColumn)grid.Columns["remindInvoicesCol"]).Expression =
                    remindExpressionFunc;

                // Clearing before adding keeps repeated loads from stacking values, so the grid
                // starts out showing only agreements whose IsActive is true.
                grid.Columns["IsActive"].ColumnFilterDescriptor
                    .DistinctFilter.Clear();
                grid.Columns["IsActive"].ColumnFilterDescriptor
                    .DistinctFilter.AddDistinctValue(true);
            }
            catch
            {
                Classes.DatabaseOperator.ConnectError(null, null);
            }
            finally
            {
                Busy = false;
            }
        }


        /// <summary>
        /// Loads the sub-insurance rows for one month-level row, at most once per row. It returns
        /// true on success and false after reporting an error. Busy is reset on both paths instead
        /// of in a finally block.
        /// </summary>
        public async Task<bool> FillHierarchy(vInsuranceTotal vInsurance)
        {
            try
            {
                Busy = true;
                // The null check makes this lazy. An empty result still assigns a non-null empty
                // collection, so that row is never queried again.
                if (vInsurance.SubInsuranceTotal == null)
                {
                    // Matches on the row's own month, year and CompanyId, not on the current
                    // user's company.
                    var subs = await Database.vSubInsuranceTotal.Where(x => x.Month == vInsurance.Month && x.Year == vInsurance.Year && x.CompanyId == vInsurance.CompanyId).AsNoTracking().ToArrayAsync();

                    vInsurance.SubInsuranceTotal = new ObservableCollection<vSubInsuranceTotal>();
                    foreach (var sub in subs)
                    {
                        vInsurance.SubInsuranceTotal.Add(sub);
                    }
                }

                Busy = false;
                return true;
            }
            catch
            {
                Classes.DatabaseOperator.ConnectError(null, null);
                Busy = false;
                return false;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Copying the delegate to a local means a handler removed between the null check and the
        /// call cannot cause a null invocation.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <summary>
    /// Plain display row for the principals grid, holding the text built by LoadPrincipals.
    /// </summary>
    public class Principals
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string CustomerNo { get; set; }
    }

}





namespace Salary.ViewModels.Salaries
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data.Entity;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows;

    /// <summary>
    /// Payment, department and salary-payment lists for the current company. All three fill methods
    /// share one context that is created along with the view model, so no load order is required.
    /// </summary>
    class PaymentsViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Created when the view model is constructed and shared by every fill method.
        /// </summary>
        private WorkTimeDatabaseEntities _database = new WorkTimeDatabaseEntities();

        private WorkTimeDatabaseEntities Database
        {
            get { return _database; }
            set
            {
                if (Equals(_database, value))
                {
                    return;
                }
                _database = value;
                OnPropertyChanged(nameof(Database));
            }
        }


        /// <summary>
        /// Declared as IEnumerable, but FillPayments stores a materialized array, so enumerating it
        /// again does not re-run the query.
        /// </summary>
        private IEnumerable<vPayments> _payments;

        public IEnumerable<vPayments> Payments
        {
            get { return _payments; }
            set
            {
                if (Equals(_payments, value))
                {
                    return;
                }
                _payments = value;
                OnPropertyChanged(nameof(Payments));
            }
        }

        private IEnumerable<View_Dept> _depts;

        public IEnumerable<View_Dept> Depts
        {
            get { return _depts; }
            set
            {
                if (Equals(_depts, value))
                {
                    return;
                }
                _depts = value;
                OnPropertyChanged(nameof(Depts));
            }
        }




        private IEnumerable<vSalaryPayment> _salaryPayment;

        public IEnumerable<vSalaryPayment> SalaryPayment
        {
            get { return _salaryPayment; }
            set
            {
                if (Equals(_salaryPayment, value))
                {
                    return;
                }
                _salaryPayment = value;
                OnPropertyChanged(nameof(SalaryPayment));
            }
        }




        private bool _isBusy;

        public bool IsBusy
        {
            get { return _isBusy; }
            set
            {
                if (_isBusy == value)
                {
                    return;
                }
                _isBusy = value;
                OnPropertyChanged(nameof(IsBusy));
            }
        }

        /// <summary>
        /// Sets IsBusy, loads untracked payment rows for the current company, reports any failure
        /// as a connection error, and clears IsBusy in finally.
        /// </summary>
        public async Task FillPayments()
        {
            try
            {
                IsBusy = true;
                var items = await Database.vPayments.Where(x=>x.CompanyId == Classes.User.CompanyId).AsNoTracking().ToArrayAsync();
                Payments = items;
            }
            catch
            {
                Classes.DatabaseOperator.ConnectError(null, null);
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Same pattern as FillPayments, reading the department view.
        /// </summary>
        public async Task FillDepts()
        {
            try
            {
                IsBusy = true;
                var items = await Database.View_Dept.Where(x=>x.CompanyId == Classes.User.CompanyId).AsNoTracking().ToArrayAsync();
                Depts = items;
            }
            catch
            {
                Classes.DatabaseOperator.ConnectError(null, null);
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Same pattern, reading salary payment rows.
        /// </summary>
        public async Task FillSalaryPayment()
        {
            try
            {
                IsBusy = true;
                var items = await Database.vSalaryPayment.Where(x=>x.CompanyId == Classes.User.CompanyId).AsNoTracking().ToArrayAsync();
                SalaryPayment = items;
            }
            catch
            {
                Classes.DatabaseOperator.ConnectError(null, null);
            }
            finally
            {
                IsBusy = false;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}

namespace Salary.ViewModels.Salaries
{
    /// <summary>
    /// Holds only a busy flag for its page.
    /// </summary>
    class PersonsViewModel : INotifyPropertyChanged
    {
        private bool _busy;

        public bool Busy
        {
            get { return _busy; }
            set
            {
                if (_busy == value)
                {
                    return;
                }

                _busy = value;
                OnPropertyChanged(nameof(Busy));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}

namespace Salary.ViewModels.Salaries
{
    /// <summary>
    /// Edits the company's holiday dates. FillList loads tracked holiday rows, the view edits
    /// DateList, and UpdateList stages the difference on DataBase. DataBase has no initializer, so
    /// it must be assigned before any method runs.
    /// </summary>
    class HolidaysViewModel : NotifyPropertyChanged
    {
        DateTime _DisplayDate = DateTime.Now;

        /// <summary>
        /// Tracked rows from FillList. It is null until then, and UpdateList would then throw,
        /// which its catch reports as a connection error.
        /// </summary>
        List<tbl_Holidays> HolidayList;

        WorkTimeDatabaseEntities _DataBase;

        public WorkTimeDatabaseEntities DataBase
        {
            get { return _DataBase; }
            set
            {
                if (Equals(_DataBase, value))
                {
                    return;
                }

                _DataBase = value;
                OnPropertyChanged("DataBase");
            }
        }

        /// <summary>
        /// TObject is an alias for IEnumerable&lt;DateTime&gt;. The list starts empty, and FillList
        /// replaces it with a lazy projection of HolidayList.
        /// </summary>
        TObject _DateList = new List<DateTime>();

        public TObject DateList
        {
            get { return _DateList; }
            set
            {
                if (Equals(_DateList, value))
                {
                    return;
                }

                _DateList = value;
                OnPropertyChanged("DateList");
            }
        }

        /// <summary>
        /// Compares the two sets by calendar date only, ignoring time. For example, stored {Mar 1,
        /// Mar 5} and edited {Mar 5, Mar 9} remove the Mar 1 row and add a row for Mar 9. Changes
        /// are staged on the context; nothing here saves them.
        /// </summary>
        public void UpdateList()
        {
            try
            {
                foreach (var item in HolidayList)
                    if (DateList.Count(x => x.Date == item.Date) == 0)
                        DataBase.tbl_Holidays.Remove(item);

                // A date repeated in DateList but missing from HolidayList is added once per
                // repetition. CheckDuplicates and RemoveDuplicates deal with such rows.
                foreach (DateTime item in DateList)
                    if (HolidayList.Count(x => x.Date == item.Date) == 0)
                        DataBase.tbl_Holidays.Add(new tbl_Holidays { Date = item.Date, CompanyId = Classes.User.CompanyId });

            }
            catch
            {
                Classes.DatabaseOperator.ConnectError(null, null);
            }
        }

        /// <summary>
        /// Reads a single integer from the duplicate-count view and returns true when it is zero.
        /// SingleAsync throws unless exactly one row comes back, and there is no catch here, so the
        /// caller receives that exception.
        /// </summary>
        public async Task<bool> CheckDuplicates()
        {
            var result = await DataBase.Database.SqlQuery<int>("select * from dbo.vCountDuplicateHolidays").SingleAsync();
            return result == 0;
        }

        /// <summary>
        /// Runs the stored procedure that removes duplicate holidays. Any database error propagates
        /// to the caller.
        /// </summary>
        public async Task RemoveDuplicates()
        {
            await DataBase.Database.ExecuteSqlCommandAsync("EXEC dbo.RemoveDuplicateHolidays");
        }

        /// <summary>
        /// Loads holidays with tracking on purpose, because UpdateList passes these same entities
        /// to Remove on the context.
        /// </summary>
        public async Task FillList()
        {

            try
            {
                var items = await DataBase.tbl_Holidays.Where(s=>s.CompanyId == Classes.User.CompanyId).ToListAsync();
                HolidayList = items;
                // Select is deferred, so DateList re-reads HolidayList each time it is enumerated
                // until the view assigns a new sequence.
                DateList = HolidayList.Select(s => s.Date);
            }
            catch
            {
                Classes.DatabaseOperator.ConnectError(null, null);
            }
        }
    }
}

namespace Salary.ViewModels.Salaries
{
    /// <summary>
    /// Form state for adding insurance: the busy flag, year and month, the insurance rows, and the
    /// chosen agreement with its list. Change notification comes from the NotifyPropertyChanged
    /// base, using string property names.
    /// </summary>
    public class AddInsuranceViewModel : NotifyPropertyChanged
    {
        bool _busy = false;
        int _Year;
        int _Month;
        ObservableCollection<tInsurance> _Insurances;

        tAgreements _agreement;
        ObservableCollection<tAgreements> _agreements;

        public bool Busy
        {
            get { return _busy; }
            set
            {
                if (_busy == value)
                {
                    return;
                }

                _busy = value;
                OnPropertyChanged("Busy");
            }
        }

        public int Year
        {
            get { return _Year; }
            set
            {
                if (_Year == value)
                {
                    return;
                }

                _Year = value;
                OnPropertyChanged("Year");
            }
        }

        public int Month
        {
            get { return _Month; }
            set
            {
                if (_Month == value)
                {
                    return;
                }

                _Month = value;
                OnPropertyChanged("Month");
            }
        }

        public ObservableCollection<tInsurance> Insurances
        {
            get { return _Insurances; }
            set
            {
                if (Equals(_Insurances, value))
                {
                    return;
                }
                _Insurances = value;
                OnPropertyChanged("Insurances");
            }
        }

        /// <summary>
        /// Selected agreement, compared with Equals, so selecting the same instance again raises
        /// nothing.
        /// </summary>
        public tAgreements Agreement
        {
            get { return _agreement; }
            set
            {
                if (Equals(_agreement, value))
                {
                    return;
                }

                _agreement = value;
                OnPropertyChanged("Agreement");
            }
        }

        public ObservableCollection<tAgreements> Agreements
        {
            get { return _agreements; }
            set
            {
                if (Equals(_agreements, value))
                {
                    return;
                }
                _agreements = value;
                OnPropertyChanged("Agreements");
            }
        }
    }
}

namespace Salary.ViewModels.Salaries
{
    /// <summary>
    /// Form state for adding sub-missions: the collection being edited, a start and end time, and a
    /// busy flag.
    /// </summary>
    public class AddSubMissionViewModel : INotifyPropertyChanged
    {
        private ICollection<tSubMissions> _subMissions;

        public ICollection<tSubMissions> SubMissions
        {
            get { return _subMissions; }
            set
            {
                if (Equals(_subMissions, value))
                {
                    return;
                }

                _subMissions = value;
                OnPropertyChanged(nameof(SubMissions));
            }
        }

        private TimeSpan _startTime;

        public TimeSpan StartTime
        {
            get { return _startTime; }
            set
            {
                // Equals(object, object) boxes both TimeSpans and compares their values, so
                // setting the same duration again raises no notification.
                if (Equals(_startTime, value))
                {
                    return;
                }

                _startTime = value;
                OnPropertyChanged(nameof(StartTime));
            }
        }

        private TimeSpan _endTime;

        public TimeSpan EndTime
        {
            get { return _endTime; }
            set
            {
                if (Equals(_endTime, value))
                {
                    return;
                }
                _endTime = value;
                OnPropertyChanged(nameof(EndTime));
            }
        }

        private bool _isBusy;

        public bool IsBusy
        {
            get { return _isBusy; }
            set
            {
                if (_isBusy == value)
                {
                    return;
                }
                _isBusy = value;
                OnPropertyChanged(nameof(IsBusy));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Copies the handler before invoking it, as the other view models in this file do.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
