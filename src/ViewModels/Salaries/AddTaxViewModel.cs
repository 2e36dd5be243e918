/*
 * Holds the state of a tax screen: a busy flag, a year and month, and a collection of Tax items.
 * Each setter raises a notification through the ModernUI NotifyPropertyChanged base, and only when
 * the stored value differs.
 */
using System.Collections.ObjectModel;
using FirstFloor.ModernUI.Presentation;
using Salary.Models;

namespace Salary.ViewModels.Salaries
{
    public class AddTaxViewModel : NotifyPropertyChanged
    {
        private bool _Busy;
        private int _Year;
        private int _Month;
        private ObservableCollection<Tax> _Taxes;

        public bool Busy
        {
            get { return _Busy; }
            set
            {
                if (_Busy == value)
                    return;
                _Busy = value;
                OnPropertyChanged(nameof(Busy));
            }
        }

        /// <summary>
        /// Year and Month are stored as given with no range check, so a month of 0 or 13 is
        /// accepted.
        /// </summary>
        public int Year
        {
            get { return _Year; }
            set
            {
                if (_Year == value)
                    return;
                _Year = value;
                OnPropertyChanged(nameof(Year));
            }
        }

        public int Month
        {
            get { return _Month; }
            set
            {
                if (_Month == value)
                    return;
                _Month = value;
                OnPropertyChanged(nameof(Month));
            }
        }

        /// <summary>
        /// Assigning a new collection raises Taxes; items added to or removed from the existing
        /// collection are reported by the ObservableCollection itself, not by this setter.
        /// </summary>
        public ObservableCollection<Tax> Taxes
        {
            get { return _Taxes; }
            set
            {
                if (Equals(_Taxes, value))
                    return;
                _Taxes = value;
                OnPropertyChanged(nameof(Taxes));
            }
        }
    }
}
