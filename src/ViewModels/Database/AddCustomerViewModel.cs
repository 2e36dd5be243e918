/*
 * Holds one customers object and a busy flag for a view to bind to. Each raises a change notice
 * only when it really changes, and CustomerChange lets callers force a refresh of the customer
 * binding.
 */
using Salary.Classes;
using System;
using System.Linq.Expressions;

namespace Salary.ViewModels.Database
{
    class AddCustomerViewModel : FirstFloor.ModernUI.Presentation.NotifyPropertyChanged
    {
        #region Fields

        customers _Customer;
     
        bool _Waiting;
        #endregion

        #region Properties
        /// <summary>
        /// خریدار
        /// </summary>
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
        /// Needed after editing fields of the same customers object, because the Customer setter
        /// returns early when it is given the same reference.
        /// </summary>
        public void CustomerChange()
        {
            OnPropertyChanged("Customer");
        }
        #endregion
    }
}
