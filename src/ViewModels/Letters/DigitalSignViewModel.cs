/*
 * Carries a file stream and a waiting flag for a view, and its setters raise PropertyChanged only
 * on a real change of value.
 */
namespace Salary.ViewModels.Letters
{
    /// <summary>
    /// مدل نمایش محتویات فایل دیجیتال 
    /// </summary>
    public class DigitalSignViewModel : System.ComponentModel.INotifyPropertyChanged
    {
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
        /// <summary>
        /// The view model only stores the stream reference and never opens, reads, rewinds or
        /// disposes it, so whoever assigns File keeps ownership of the stream.
        /// </summary>
        private System.IO.Stream _File;
        /// <summary>
        /// فایل
        /// </summary>
        public System.IO.Stream File
        {
            get { return _File; }
            set
            {
                // Reassigning the same stream instance raises no event, even if its contents or
                // position changed in the meantime.
                if (Equals(_File, value)) return;
                _File = value;
                OnPropertyChanged(nameof(File));
            }
        }

        #region INotifyPropertyChanged 

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
