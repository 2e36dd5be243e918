/*
 * Holds the data of an explanation listing for binding: a busy flag, three text fields and a list
 * of cards. Each setter compares the incoming value with the stored one and raises PropertyChanged
 * with the property's name only when they differ. The string fields compare ordinally, so a change
 * of letter case alone still counts as a change.
 */
using System;
using System.Collections.Generic;

namespace Salary.ViewModels.Letters
{
    /// <summary>
    /// مدل نمایش توضیحات
    /// </summary>
    class ExplainsViewModel : System.ComponentModel.INotifyPropertyChanged
    {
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
        private string _Subject;
        /// <summary>
        /// موضوع
        /// </summary>
        public string Subject
        {
            get { return _Subject; }
            set
            {
                // string.Equals accepts null on either side, and two nulls count as equal, so they
                // raise nothing.
                if (string.Equals(_Subject, value, StringComparison.Ordinal)) return;
                _Subject = value;
                OnPropertyChanged(nameof(Subject));
            }
        }
        private string _LetterNo;
        /// <summary>
        /// شماره نامه
        /// </summary>
        public string LetterNo
        {
            get { return _LetterNo; }
            set
            {
                if (string.Equals(_LetterNo, value, StringComparison.Ordinal)) return;
                _LetterNo = value;
                OnPropertyChanged(nameof(LetterNo));
            }
        }
        private string _RecepiantTitle;
        /// <summary>
        /// عنوان آقا/خانم
        /// </summary>
        public string RecepiantTitle
        {
            get { return _RecepiantTitle; }
            set
            {
                if (string.Equals(_RecepiantTitle, value, StringComparison.Ordinal)) return;
                _RecepiantTitle = value;
                OnPropertyChanged(nameof(RecepiantTitle));
            }
        }
        /// <summary>
        /// List does not override Equals, so the comparison is by reference. Adding to or removing
        /// from the current list raises no notification; only assigning a different list object
        /// does.
        /// </summary>
        private List<OMEGA.HTML.Card> _Cards;
        /// <summary>
        /// کارها 
        /// </summary>
        public List<OMEGA.HTML.Card> Cards
        {
            get { return _Cards; }
            set
            {
                if (Equals(_Cards, value)) return;
                _Cards = value;
                OnPropertyChanged(nameof(Cards));
            }
        }

        #region INotifyPropertyChanged

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// It is protected, so a derived class can raise notifications for properties it adds.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
