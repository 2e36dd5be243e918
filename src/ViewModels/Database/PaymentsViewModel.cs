/*
 * Loads payments of the current company, newest first, optionally narrowed to the customer whose
 * id is in DatabaseOperator.NavigationParameter, and exposes that customer with them. FillData
 * opens a new context, resolves the customer, then filters, sorts and materializes the rows before
 * raising Payments. Waiting brackets the work, and any failure ends in
 * DatabaseOperator.ConnectError.
 */
using FirstFloor.ModernUI.Presentation;
using Salary.Classes;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;

namespace Salary.ViewModels.Database
{
    class PaymentsViewModel : NotifyPropertyChanged
    {
        IEnumerable<PaymentsView> _Payments;
        bool _Waiting;
        DatabaseEntities database;
        customers _Customer;

        public DatabaseEntities DataBase
        {
            get => database;
            set
            {
                if (object.Equals(database, value))
                    return;
                database = value;
                OnPropertyChanged("DataBase");
            }
        }
        public IEnumerable<PaymentsView> Payments
        {
            get => _Payments;
            set
            {
                if (object.Equals(_Payments, value))
                    return;
                _Payments = value;
                OnPropertyChanged("Payments");
            }
        }
        public bool Waiting
        {
            get => _Waiting;
            set
            {
                if (_Waiting == value)
                    return;
                _Waiting = value;
                OnPropertyChanged("Waiting");
            }
        }
        public customers Customer
        {
            get => _Customer;
            set
            {
                if (object.Equals(_Customer, value))
                    return;
                _Customer = value;
                OnPropertyChanged("Customer");
            }
        }
        public async Task FillData()
        {
            Waiting = true;
            try
            {
                DataBase = new DatabaseEntities();
                var payments = DataBase.PaymentsView.Where(x => x.MasterComanyId == User.CompanyId);
                if (DatabaseOperator.NavigationParameter != null)
                {
                    // This throws when the parameter is not an int or when the id matches zero or
                    // several customers, and Payments then keeps its previous value.
                    var customer = await DataBase.customers.Where(x => x.customerID == (int)DatabaseOperator.NavigationParameter).SingleAsync();
                    Customer = customer;
                    // Payments are matched on CustomerNo rather than customerID, so the customer
                    // is loaded first to get that number.
                    payments = payments.Where(x => x.CustomerNo == Customer.CustomerNo);
                }
                else
                    Customer = null;
                // The database does the sorting, and AsNoTracking then loads untracked, read-only
                // rows into an array.
                var data = await payments.OrderByDescending(x => x.Date).AsNoTracking().ToArrayAsync();
                Payments = data;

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
    }
}
