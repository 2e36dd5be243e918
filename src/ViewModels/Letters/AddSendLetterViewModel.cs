/*
 * Exposes a sent letter, a waiting flag and a Shows value to a bound view, and raises
 * PropertyChanged only when a setter receives a value that differs from the stored one.
 */
namespace Salary.ViewModels.Letters
{
    /// <summary>
    /// مدل نمایش افذودن نامه خروج
    /// </summary>
    class AddSendLetterViewModel : System.ComponentModel.INotifyPropertyChanged
    {
        private Models.SentLetters _Letter;
        /// <summary>
        /// نامه خروج
        /// </summary>
        public Models.SentLetters Letter
        {
            get { return _Letter; }
            set
            {
                // Equals here resolves to object.Equals(object, object), so two letters that
                // compare equal count as unchanged and no event is raised.
                if (Equals(_Letter, value)) return;
                _Letter = value;
                OnPropertyChanged(nameof(Letter));
            }
        }
        private bool _Waiting;
        /// <summary>
        /// وضعیت انتظار
        /// </summary>
        public bool Waiting
        {
            get { return _Waiting; }
            set
            {
                if (_Waiting == value) return;
                _Waiting = value;
                OnPropertyChanged(nameof(Waiting));
            }
        }
        private AddSendLetterViews _Shows;
        /// <summary>
        /// نمایشها
        /// </summary>
        public AddSendLetterViews Shows
        {
            get { return _Shows; }
            set
            {
                // Unlike Letter, Shows is compared with the == operator of its type rather than
                // with Equals.
                if (_Shows == value) return;
                _Shows = value;
                OnPropertyChanged(nameof(Shows));
            }
        }
        #region INotifyPropertyChanged

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// PropertyChanged is read once by the null-conditional call, so nothing is raised when
        /// there are no subscribers.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
