using Salary.Classes;
using Salary.Models.WorkTime;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace Salary.ViewModels.Salaries
{
    /// <summary>
    /// مدل نمایش دریافت اطلاعات حضوروغیاب از پایگاه داده
    /// </summary>
    class GetPresencesFromDbViewModel : ViewModelBase
    {
        #region Properties
        ICollection<tbl_Persons> _Persons;
        /// <summary>
        /// اشخاص در پایگاه داده
        /// </summary>
        public ICollection<tbl_Persons> Persons
        {
            get { return _Persons; }
            set
            {
                // An unchanged collection instance returns before SetProperty is reached.
                if (Equals(_Persons, value)) return;
                SetProperty(ref _Persons, value);
            }
        }

        #region Waiting
        /// <summary>
        ///وضعیت انتظار
        /// </summary>
        private bool _Waiting;
        /// <summary>
        ///وضعیت انتظار
        /// </summary>
        public bool Waiting
        {
            get { return _Waiting; }
            set
            {
                if (_Waiting == value) return;
                SetProperty(ref _Waiting, value);
            }
        }
        #endregion

        #region OkEnable
        /// <summary>
        /// دکمه تایید فعال است
        /// </summary>
        private bool _OkEnable;
        /// <summary>
        /// دکمه تایید فعال است
        /// </summary>
        public bool OkEnable
        {
            get { return _OkEnable; }
            set
            {
                if (_OkEnable == value) return;
                SetProperty(ref _OkEnable, value);
            }
        }
        #endregion

        #region SelectedPersons
        /// <summary>
        /// اشخاص برگزیده
        /// </summary>
        ObservableCollection<tbl_Persons> selectedPersons;
        /// <summary>
        /// اشخاص برگزیده
        /// </summary>
        public ObservableCollection<tbl_Persons> SelectedPersons
        {
            get { return selectedPersons; }
            set
            {
                // The CollectionChanged handler is attached only in the constructor, so OkEnable
                // follows the collection created there; a collection assigned here is not watched.
                if (Equals(selectedPersons, value)) return;
                selectedPersons = value;
                OnPropertyChanged(nameof(SelectedPersons));
            }
        }
        #endregion
        #endregion
        /// <summary>
        /// مقدار ده گی
        /// </summary>
        public GetPresencesFromDbViewModel()
        {
            // The collection is created before the handler is attached. OkEnable starts false and
            // stays false until the first person is added.
            SelectedPersons = new ObservableCollection<tbl_Persons>();
            SelectedPersons.CollectionChanged += SelectedPersons_CollectionChanged;
        }
        #region Events
        /// <summary>
        /// در هنگام تغیر اشخاص برگزیده
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SelectedPersons_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // OK is enabled with one or more selected persons and disabled again when the
            // selection drops to zero.
            OkEnable = SelectedPersons.Count > 0;
        }
        #endregion
    }
}
