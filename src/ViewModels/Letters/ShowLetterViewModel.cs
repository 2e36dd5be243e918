/*
 * Holds the display and print switches for showing a letter as plain boolean properties, each
 * raising PropertyChanged only when its value actually changes. ShowBackground, UseMSWord, Sign
 * and ShowCopyOfLetter start as true, while PersianNumbers, CanPrintOnSarbarg and HasCopy start as
 * false, so a view bound to a fresh instance sees that starting mix. The class ties no switch to
 * another. For example, setting HasCopy to false leaves ShowCopyOfLetter untouched, so any such
 * dependency has to be applied by the code that sets them.
 */
namespace Salary.ViewModels.Letters
{
    /// <summary>
    /// مدل نمایش ظاهر نامه
    /// </summary>
    class ShowLetterViewModel: System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// It starts as true, so a new instance shows the background until it is switched off.
        /// </summary>
        private bool _ShowBackground = true;
        /// <summary>
        /// نمایش پس زمینه
        /// </summary>
        public bool ShowBackground
        {
            get { return _ShowBackground; }
            set
            {
                if (_ShowBackground == value) return;
                _ShowBackground = value;
                OnPropertyChanged(nameof(ShowBackground));
            }
        }
        private bool _PersianNumbers;
        /// <summary>
        /// نمایش اعداد به صورت فارسی
        /// </summary>
        public bool PersianNumbers
        {
            get { return _PersianNumbers; }
            set
            {
                if (_PersianNumbers == value) return;
                _PersianNumbers = value;
                OnPropertyChanged(nameof(PersianNumbers));
            }
        }
        /// <summary>
        /// It starts as true, so display through Word is the default for a new instance.
        /// </summary>
        private bool _UseMSWord = true;
        /// <summary>
        /// نمایش با  مایکروسافت ورد
        /// </summary>
        public bool UseMSWord
        {
            get { return _UseMSWord; }
            set
            {
                if (_UseMSWord == value) return;
                _UseMSWord = value;
                OnPropertyChanged(nameof(UseMSWord));
            }
        }

        private bool _Sign = true;
        /// <summary>
        /// نمایش همراه با مهر و امضا
        /// </summary>
        public bool Sign
        {
            get { return _Sign; }
            set
            {
                if (_Sign == value) return;
                _Sign = value;
                OnPropertyChanged(nameof(Sign));
            }
        }
        /// <summary>
        /// It starts as true regardless of the value of HasCopy.
        /// </summary>
        private bool _ShowCopyOfLetter = true;
        /// <summary>
        /// نمایش همراه با رونوشت نامه
        /// </summary>
        public bool ShowCopyOfLetter
        {
            get { return _ShowCopyOfLetter; }
            set
            {
                if (_ShowCopyOfLetter == value) return;
                _ShowCopyOfLetter = value;
                OnPropertyChanged(nameof(ShowCopyOfLetter));
            }
        }
        /// <summary>
        /// CanPrintOnSarbarg and HasCopy have no initialiser and so start as false.
        /// </summary>
        private bool _CanPrintOnSarbarg;
        /// <summary>
        /// امکان چاپ در سربرگ
        /// </summary>
        public bool CanPrintOnSarbarg
        {
            get { return _CanPrintOnSarbarg; }
            set
            {
                if (_CanPrintOnSarbarg == value) return;
                _CanPrintOnSarbarg = value;
                OnPropertyChanged(nameof(CanPrintOnSarbarg));
            }
        }
        private bool _HasCopy;
        /// <summary>
        /// امکان وجود رونوشت
        /// </summary>
        public bool HasCopy
        {
            get { return _HasCopy; }
            set
            {
                if (_HasCopy == value) return;
                _HasCopy = value;
                OnPropertyChanged(nameof(HasCopy));
            }
        }

        #region INotifyPropertyChanged

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Handlers run synchronously on the calling thread, before the setter returns.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
