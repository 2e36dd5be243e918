/*
 * Bindable state for a service-entry view: the service header being edited and a busy flag. Both
 * setters return early on an equal value, so the ModernUI base class raises a change notification
 * only when something different is assigned.
 */
using Salary.Classes;
using Salary.ViewModels.Letters;
using System;
using FirstFloor.ModernUI.Presentation;
using System.Windows;

namespace Salary.ViewModels.Database
{
    class AddServiceViewModel:NotifyPropertyChanged
    {

        public tbl_ServiceHeader Service
        {
            get { return _Service; }
            set
            {
                // Assigning the same header instance again does not notify, so re-setting it does
                // not refresh a view bound to it.
                if (object.Equals(_Service, value))
                {
                    return;
                }
                else
                {
                    _Service = value;
                    OnPropertyChanged(nameof(Service));
                }
            }
        }
        private tbl_ServiceHeader _Service;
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
