/*
 * Holds one agreement record and a waiting flag for a view to bind to. It raises PropertyChanged
 * through its own helper, and only when a value actually changes.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Salary.ViewModels.Salaries
{
    internal class AddAgreementViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private tAgreements _Agreement;
        private bool _Waiting;

        public tAgreements Agreement
        {
            get { return _Agreement; }
            set
            {
                // Equals returns early when the same reference or an equal object is assigned,
                // including null over null, so no redundant notification fires.
                if (Equals(_Agreement, value))
                    return;
                _Agreement = value;
                OnPropertyChanged(nameof(Agreement));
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
                OnPropertyChanged(nameof(Waiting));
            }
        }

        /// <summary>
        /// Both setters pass nameof explicitly, so CallerMemberName only matters for callers that
        /// omit the argument.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
