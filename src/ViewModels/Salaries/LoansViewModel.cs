/*
 * Holds a list of persons for binding and raises PropertyChanged through the base class whenever a
 * different list is assigned.
 */
using System.Collections.Generic;
using FirstFloor.ModernUI.Presentation;

namespace Salary.ViewModels.Salaries
{
    /// <summary>
    /// مدل نمایش وام ها
    /// </summary>
    public class LoansViewModel: NotifyPropertyChanged
    {
        public LoansViewModel()
        {

        }
        #region Properties
        /// <summary>
        /// It is initialised to an empty list, so bindings do not see null before the first
        /// assignment.
        /// </summary>
        List<tbl_Persons> _Persons = new List<tbl_Persons>();
        /// <summary>
        /// اشخاص
        /// </summary>
        public List<tbl_Persons> Persons
        {
            get { return _Persons; }
            set
            {
                if (Equals(_Persons, value)) return;
                _Persons = value;
                OnPropertyChanged(nameof(Persons));
            }
        }
        #endregion
    }
}
