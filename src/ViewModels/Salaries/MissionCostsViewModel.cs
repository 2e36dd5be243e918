using System.Collections.Generic;
using Salary.Classes;
using Salary.Models.WorkTime;

namespace Salary.ViewModels.Salaries
{
    /// <summary>
    /// مدل نمایش هزینه های مزاویت
    /// </summary>
    class MissionCostsViewModel : ViewModelBase
    {
        #region Costs
        /// <summary>
        /// هزینه ها
        /// </summary>
        private ICollection<tbl_MissionCost> _Costs;
        /// <summary>
        /// هزینه ها
        /// </summary>
        public ICollection<tbl_MissionCost> Costs
        {
            get { return _Costs; }
            set
            {
                // Collections are compared by reference, so a new collection raises the
                // notification but edits inside the same one do not.
                if (Equals(_Costs, value)) return;
                SetProperty(ref _Costs, value);
            }
        }
        #endregion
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
                // An unchanged waiting state returns before SetProperty is called.
                if (_Waiting == value) return;
                SetProperty(ref _Waiting, value);
            }
        }
        #endregion
    }
}
