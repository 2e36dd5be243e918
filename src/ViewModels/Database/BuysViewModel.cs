/*
 * Builds a query over purchases of the current company and publishes it together with a customer.
 * When a customer id was passed through DatabaseOperator.NavigationParameter, the query is
 * narrowed to that customer. The query is not executed here, so it runs only when the bound view
 * enumerates Buys, through the context held in DataBase.
 */
using FirstFloor.ModernUI.Presentation;
using Salary.Classes;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;

namespace Salary.ViewModels.Database
{
    class BuysViewModel : NotifyPropertyChanged
    {
        IQueryable<View_Buy> _Buys;
        bool _Waiting;
        customers _Customer;
        DatabaseEntities database;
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
        /// <summary>
        /// Holds the context that Buys is built on, since Buys is a deferred query that runs
        /// against it whenever it is enumerated.
        /// </summary>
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
        public IQueryable<View_Buy> Buys
        {
            get => _Buys;
            set
            {
                if (object.Equals(_Buys, value))
                    return;
                _Buys = value;
                OnPropertyChanged("Buys");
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
        public async Task FillData()
        {
            Waiting = true;
            try
            {
                DataBase = new DatabaseEntities();
                Buys = DataBase.View_Buy.Where(x => x.MasterComanyId == User.CompanyId);

                if (DatabaseOperator.NavigationParameter != null)
                {
                    // The parameter must be a boxed int, or this cast throws InvalidCastException.
                    // SingleAsync throws when no customer, or more than one, matches. Either case
                    // ends in ConnectError.
                    int customerId = (int)DatabaseOperator.NavigationParameter;
                    Customer = await DataBase.customers.Where(x => x.customerID == customerId).SingleAsync();
                    Buys = Buys.Where(x => x.customerID == customerId);
                }
                else
                    Customer = null;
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
