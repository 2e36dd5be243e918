/*
 * Builds the filtered invoice queries for sales, purchases and cancelled sales of the current
 * company, narrowed to one customer when a navigation parameter is set. LoadData must run first:
 * it creates the context, composes the base queries without change tracking and keeps them in
 * private fields. For company id 2 it also loads agreements and plugs a lookup into a grid column.
 * FillData then publishes queries built from those fields, adding the return-invoice filter from
 * IsReturnOnSaleInvoices to the sales and cancelled lists. The queries are only composed here and
 * run when the bound views enumerate them.
 */
#pragma warning disable 1591

using Salary.Classes;
using System;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace Salary.ViewModels.Database
{
    class FormalFactorsViewModel : ViewModelBase
    {
        #region Fields
        IQueryable<FormalFactorView> _Factors;
        IQueryable<FormalFactorViewCanceled> _SellCanceledInvoices;
        IQueryable<FormalBuyInvoiceView> _BuyInvoices;
        bool _Waiting;
        bool _ShowAgreement;

        DatabaseEntities _DataBase;
        customers _Customer;

        /// <summary>
        /// Base queries kept by LoadData so FillData can reapply the return-invoice filter without
        /// rebuilding them. They stay null until LoadData assigns them, and FillData fails while
        /// they are null.
        /// </summary>
        IQueryable<FormalFactorView> _formalInvoices;
        IQueryable<FormalBuyInvoiceView> _formalBuyInvoices;
        IQueryable<FormalFactorViewCanceled> _formalInvoicesCanceled;
        #endregion

        #region Properties
        public DatabaseEntities DataBase
        {
            get { return _DataBase; }
            set
            {
                if (object.Equals(_DataBase, value))
                    return;
                _DataBase = value;
                OnPropertyChanged("DataBase");
            }
        }

        /// <summary>
        /// Agreements of the current company, loaded only when the company id is 2; the grid column
        /// expression set in LoadData reads this property for each row.
        /// </summary>
        tAgreements[] _Agreements;
        public tAgreements[] Agreements
        {
            get { return _Agreements; }
            set
            {
                if (object.Equals(_Agreements, value))
                    return;
                _Agreements = value;
                OnPropertyChanged("Agreements");
            }
        }


        /// <summary>
        /// فهرست فاکتورهای فروش
        /// </summary>
        public IQueryable<FormalFactorView> Factors
        {
            get { return _Factors; }
            set
            {
                if (object.Equals(_Factors, value))
                    return;
                _Factors = value;
                OnPropertyChanged("Factors");
            }
        }

        /// <summary>
        /// فهرست فاکتورهای لغو شده فروش
        /// </summary>
        public IQueryable<FormalFactorViewCanceled> SellCanceledInvoices
        {
            get { return _SellCanceledInvoices; }
            set
            {
                if (object.Equals(_SellCanceledInvoices, value))
                    return;
                _SellCanceledInvoices = value;
                OnPropertyChanged("SellCanceledInvoices");
            }
        }


        /// <summary>
        /// فهرست فاکتورهای خرید
        /// </summary>
        public IQueryable<FormalBuyInvoiceView> BuyInvoices
        {
            get { return _BuyInvoices; }
            set
            {
                if (object.Equals(_BuyInvoices, value))
                    return;
                _BuyInvoices = value;
                OnPropertyChanged("BuyInvoices");
            }
        }
        public bool Waiting
        {
            get { return _Waiting; }
            set
            {
                if (_Waiting == value)
                    return;
                _Waiting = value;
                OnPropertyChanged("Waiting");
            }
        }

        public bool ShowAgreement
        {
            get { return _ShowAgreement; }
            set
            {
                if (_ShowAgreement == value)
                    return;
                _ShowAgreement = value;
                OnPropertyChanged("ShowAgreement");
            }
        }
        public customers Customer
        {
            get { return _Customer; }
            set
            {
                if (object.Equals(_Customer, value))
                    return;
                _Customer = value;
                OnPropertyChanged("Customer");
            }
        }

        double _Progress;
        public double Progress
        {
            get { return _Progress; }
            set
            {
                if (_Progress == value)
                    return;
                SetProperty(ref _Progress, value);
            }
        }

        int _TotalUploadFiles;
        public int TotalUploadFiles
        {
            get { return _TotalUploadFiles; }
            set
            {
                if (_TotalUploadFiles == value)
                    return;
                SetProperty(ref _TotalUploadFiles, value);
            }
        }

        bool _IsReturnOnSaleInvoices;
        public bool IsReturnOnSaleInvoices
        {
            get { return _IsReturnOnSaleInvoices; }
            set
            {
                if (_IsReturnOnSaleInvoices == value)
                    return;
                SetProperty(ref _IsReturnOnSaleInvoices, value);
            }
        }

        int _CurrentUploadFile;
        public int CurrentUploadFile
        {
            get { return _CurrentUploadFile; }
            set
            {
                if (_CurrentUploadFile == value)
                    return;
                SetProperty(ref _CurrentUploadFile, value);
            }
        }

        bool _InUploading;
        public bool InUploading
        {
            get { return _InUploading; }
            set
            {
                if (_InUploading == value)
                    return;
                SetProperty(ref _InUploading, value);
            }
        }

        #endregion

        #region Methods
        /// <summary>
        /// Waiting is set before the try so the finally clears it whichever step fails. Any
        /// exception ends in the connection error message, such as a navigation parameter that is
        /// not a boxed int, or a customer id with no row (FirstAsync throws on an empty result). A
        /// failure before FillData leaves Factors, BuyInvoices and SellCanceledInvoices as they
        /// were.
        /// </summary>
        public async Task LoadData(Telerik.Windows.Controls.GridViewExpressionColumn column)
        {
            Waiting = true;
            try
            {
                DataBase = new DatabaseEntities();

                var formalInvoices = DataBase.FormalFactorView.Where(x => x.MasterComanyId == User.CompanyId);
                var formalBuyInvoices = DataBase.FormalBuyInvoiceView.Where(x => x.MasterComanyId == User.CompanyId);
                var formalInvoicesCanceled = DataBase.FormalFactorViewCanceled.Where(x => x.MasterComanyId == User.CompanyId);

                // When navigation passes a customer id, the customer is fetched first and all
                // three queries are narrowed to that customer. Otherwise Customer is reset to null
                // so no earlier customer stays shown.
                if (DatabaseOperator.NavigationParameter != null)
                {
                    Customer = await DataBase.customers.Where(x => x.customerID == (int)DatabaseOperator.NavigationParameter).FirstAsync();
                    formalInvoices = formalInvoices.Where(x => x.fkCustomerId == Customer.customerID);
                    formalBuyInvoices = formalBuyInvoices.Where(x => x.fkCustomerId == Customer.customerID);
                    formalInvoicesCanceled = formalInvoicesCanceled.Where(x => x.fkCustomerId == Customer.customerID);
                }
                else
                {
                    Customer = null;
                }

                // AsNoTracking means rows read through these queries are not tracked by DataBase,
                // so their changes are not picked up by its change detection.
                _formalBuyInvoices = formalBuyInvoices.AsNoTracking();
                _formalInvoices = formalInvoices.AsNoTracking();
                _formalInvoicesCanceled = formalInvoicesCanceled.AsNoTracking();

                // Only for company id 2: agreements come from a separate WorkTime context as an
                // in-memory array, and the column shows each row's agreement description, looked
                // up by AgreementId. ShowAgreement stays false for other companies.
                if (User.CompanyId == 2)
                {
                    Agreements = new WorkTimeDatabaseEntities().tAgreements.AsNoTracking().Where(x => x.CompanyId == User.CompanyId).ToArray();
                    // A row whose AgreementId matches no loaded agreement shows no description,
                    // because FirstOrDefault then returns null.
                    Expression<Func<FormalFactorView, string>> expression = x => Agreements.Where(a => a.Id == x.AgreementId).Select(a => a.Desctiption).FirstOrDefault();
                   
                    // Assigning the expression to the column makes the grid compute the
                    // description for each row from that row's AgreementId.
                    column.Expression = expression;

                    ShowAgreement = true;
                }

                await FillData();
            }
            catch
            {
                DatabaseOperator.ConnectError();
            }
            finally
            {
                Waiting = false;
            }
        }
        /// <summary>
        /// Runs on a pool thread but only composes queries. Each Where yields a new query object,
        /// so the Factors and SellCanceledInvoices setters raise notices on every call. BuyInvoices
        /// is set to the same stored query each time, so it gets no return filter and no repeat
        /// notice. Call FillData again after changing IsReturnOnSaleInvoices to publish lists for
        /// the other invoice kind.
        /// </summary>
        public async Task FillData()
        {
            await Task.Run(() =>
            {
                Factors = _formalInvoices.Where(x => x.IsReturnInvoice == IsReturnOnSaleInvoices);
                BuyInvoices = _formalBuyInvoices;
                SellCanceledInvoices = _formalInvoicesCanceled.Where(x => x.IsReturnInvoice == IsReturnOnSaleInvoices);
            });
        }
        #endregion
    }
}
