/*
 * Builds a query over warranty cards of the current company and publishes it together with a
 * customer. When DatabaseOperator.NavigationParameter carries a customer id, the query is narrowed
 * to that customer. The query is not executed here: WarrantyCards runs against the context held in
 * DataBase each time the view enumerates it.
 */
using FirstFloor.ModernUI.Presentation;
using Salary.Classes;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;

namespace Salary.ViewModels.Database
{
    class WarrantyCardsViewModel : NotifyPropertyChanged
    {
        IQueryable<vWarrantyCards> _WarrantyCards;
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
        /// Holds the context that the deferred WarrantyCards query is built on.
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
        public IQueryable<vWarrantyCards> WarrantyCards
        {
            get => _WarrantyCards;
            set
            {
                if (object.Equals(_WarrantyCards, value))
                    return;
                _WarrantyCards = value;
                OnPropertyChanged("WarrantyCards");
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
                var data = DataBase.vWarrantyCards.Where(x => x.MasterComanyId == User.CompanyId);
                if (DatabaseOperator.NavigationParameter != null)
                {
                    // A non-int parameter throws on this cast, and SingleAsync throws unless
                    // exactly one customer matches. Either case ends in ConnectError, with
                    // WarrantyCards left as before.
                    int customerId = (int)DatabaseOperator.NavigationParameter;
                    Customer = await DataBase.customers.Where(x => x.customerID == customerId).SingleAsync();
                    data = data.Where(x => x.fkCustomerId == customerId);
                }
                else Customer = null;
                // AsNoTracking makes each enumeration return untracked entities, so the rows are
                // for display and the context does not pick up edits to them.
                WarrantyCards = data.AsNoTracking();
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
