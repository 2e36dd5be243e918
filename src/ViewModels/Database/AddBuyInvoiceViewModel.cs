/*
 * Holds the bindable state of a buy-invoice entry view: the invoice header being edited and a busy
 * flag. Each setter raises a change notification through the ModernUI base class only when the new
 * value differs from the stored one.
 */
using Salary.Classes;
using System;
using FirstFloor.ModernUI.Presentation;

namespace Salary.ViewModels.Database
{
    class AddBuyInvoiceViewModel : NotifyPropertyChanged
    {

        public FormalBuyInvoiceHeader Factor
        {
            get { return _Factor; }
            set
            {
                // Assigning the same or an equal header again raises nothing, so the view is
                // notified only when a different object is set.
                if (object.Equals(_Factor, value))
                {
                    return;
                }
                else
                {
                    _Factor = value;
                    OnPropertyChanged(nameof(Factor));
                }
            }
        }
        private FormalBuyInvoiceHeader _Factor;
        public bool Waiting
        {
            get { return _Waiting; }
            set
            {
                if (_Waiting == value)
                {
                    return;
                }
                else
                {
                    _Waiting = value;
                    OnPropertyChanged(nameof(Waiting));
                }
            }
        }
        private bool _Waiting = false;
       
    }
}
