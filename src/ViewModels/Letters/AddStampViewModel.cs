/*
 * Holds one Stamps entity being edited and a Waiting flag, and raises change notifications only
 * when the assigned value differs from the current one.
 */
using FirstFloor.ModernUI.Presentation;
using Salary.Models;

namespace Salary.ViewModels.Letters
{
    class AddStampViewModel : NotifyPropertyChanged
    {
        private Stamps stamp;
        private bool _Waiting;

        public Stamps Stamp
        {
            get { return stamp; }
            set
            {
                if (object.Equals(stamp, value))
                    return;
                // The new stamp is stored before OnPropertyChanged runs, so bindings read the
                // updated instance.
                stamp = value;
                OnPropertyChanged();
            }
        }

        public bool Waiting
        {
            get { return _Waiting; }
            set
            {
                if (_Waiting == value)
                    return; _Waiting = value; OnPropertyChanged();
            }
        }
    }

}
