/*
 * Loads cheques of the current company into memory for display, optionally limited to the customer
 * whose id is in DatabaseOperator.NavigationParameter, and exposes that customer as well. FillData
 * creates a fresh context on each call, reads the customer first, then filters and materializes
 * the cheques. Waiting brackets the work, and failures go to DatabaseOperator.ConnectError.
 */
using FirstFloor.ModernUI.Presentation;
using Salary.Classes;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;

namespace Salary.ViewModels.Database
{
    class ChequeViewModel : NotifyPropertyChanged
    {
        IEnumerable<ChequeView> _Cheques;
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
        public IEnumerable<ChequeView> Cheques
        {
            get => _Cheques;
            set
            {
                if (object.Equals(_Cheques, value))
                    return;
                _Cheques = value;
                OnPropertyChanged("Cheques");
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
                var cheques = DataBase.ChequeView.Where(x => x.MasterComanyId == User.CompanyId);
                if (DatabaseOperator.NavigationParameter != null)
                {
                    // SingleAsync fails when the id matches no customer or several, and the cast
                    // fails when the parameter is not an int. Either failure skips the cheque load
                    // and leaves Cheques as it was.
                    var customer = await DataBase.customers.Where(x => x.customerID == (int)DatabaseOperator.NavigationParameter).SingleAsync();
                    Customer = customer;
                    // Customer is read when the query executes at the next await, so it must
                    // already hold the customer loaded just above.
                    cheques = cheques.Where(x => x.customerID == Customer.customerID);
                }
                else
                    Customer = null;
                // AsNoTracking keeps these read-only rows out of the context's change tracker, and
                // the array is complete before Cheques is raised.
                Cheques = await cheques.AsNoTracking().ToArrayAsync();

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
