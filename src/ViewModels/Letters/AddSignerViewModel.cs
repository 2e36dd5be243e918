/*
 * Holds one Signers entity being edited and a Waiting flag, and raises change notifications
 * through the ModernUI base class only when the value actually changes.
 */
using FirstFloor.ModernUI.Presentation;
using Salary.Models;

namespace Salary.ViewModels.Letters
{
    class AddSignerViewModel : NotifyPropertyChanged
    {
        private Signers signer;
        private bool _Waiting;

        public Signers Signer
        {
            get { return signer; }
            set
            {
                // Assigning the same instance again is ignored, so bound views are not refreshed
                // needlessly.
                if (object.Equals(signer, value))
                    return;
                signer = value;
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
