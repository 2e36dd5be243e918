/*
 * Builds the transfers query for one customer when navigation passes a customer id, or for every
 * customer of the current company otherwise. The query is exposed as an IQueryable for binding.
 * FillData returns true on success, or false after showing the connection error.
 */
#pragma warning disable 1591

using Salary.Classes;
using System;
using System.Linq;

namespace Salary.ViewModels.Database
{
    class TransfersViewModel : FirstFloor.ModernUI.Presentation.NotifyPropertyChanged
    {
        #region Fields

        IQueryable<Transfers> _Transfers;  
        bool _Waiting;

        DatabaseEntities _DataBase;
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


        public IQueryable<Transfers> Transfers
        {
            get { return _Transfers; }
            set
            {
                if (object.Equals(_Transfers, value))
                    return;
                _Transfers = value;
                OnPropertyChanged("Transfers");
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
        #endregion

        #region Methods
        /// <summary>
        /// پر کردن اطلاعات
        /// </summary>
        public bool FillData()
        {
            Waiting = true;
            try
            {
                // Each call creates a new context, and Transfers keeps querying it afterwards, so
                // this context must stay alive while the query is in use.
                DataBase = new DatabaseEntities();
                if (DatabaseOperator.NavigationParameter != null)
                {
                    int customerId = (int)DatabaseOperator.NavigationParameter;
                    // Cleared right after use so the customer filter applies to this call only;
                    // the next FillData without a new parameter shows the whole company.
                    DatabaseOperator.NavigationParameter = null;
                    // Only composes the query; it runs against DataBase when Transfers is
                    // enumerated.
                    this.Transfers = DataBase.Transfers.Where(x => x.fkCustomerID == customerId);
                }
                else
                    this.Transfers = DataBase.Transfers.Where(x=>x.customers.MasterComanyId == User.CompanyId);

            }
            catch
            {
                DatabaseOperator.ConnectError();
                return false;
            }
            finally
            {
                Waiting = false;
            }
            return true;
        }
        #endregion
    }
}
