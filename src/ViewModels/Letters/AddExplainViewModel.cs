/*
 * Holds a report and a busy flag for a bound view; each setter stores the new value and raises
 * PropertyChanged with the property's name, and assigning a value equal to the current one does
 * nothing.
 */
using System;

namespace Salary.ViewModels.Letters
{
    class AddExplainViewModel : System.ComponentModel.INotifyPropertyChanged
    {
        private Models.tReport _Report;
        /// <summary>
        /// گزارش
        /// </summary>
        public Models.tReport Report
        {
            get { return _Report; }
            set
            {
                // object.Equals handles null on either side, so assigning null twice, or the same
                // report again, raises no event.
                if (object.Equals(_Report, value)) return;
                _Report = value;
                OnPropertyChanged(nameof(Report));
            }
        }
        private bool _Busy;
        /// <summary>
        /// وضعیت مشغول
        /// </summary>
        public bool Busy
        {
            get { return _Busy; }
            set
            {
                if (_Busy == value) return;
                _Busy = value;
                OnPropertyChanged(nameof(Busy));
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
