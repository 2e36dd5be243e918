/*
 * A bank-account entity that raises PropertyChanged only when a property receives a value
 * different from the one stored. Each setter compares the new value with its backing field and
 * returns early on a match. Otherwise it stores the value and calls OnPropertyChanged with the
 * property's name. Listeners are attached or detached through AddPropertyChangedInstance. The
 * constructor gives tbl_Persons1 an empty HashSet, so the collection is non-null on a new
 * instance.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Salary
{
    public class tBankAccounts: INotifyPropertyChanged
    {

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The null-conditional call makes raising with no subscribers a no-op. Being virtual, it
        /// lets a subclass intercept every notification. CallerMemberName would fill in the
        /// caller's name, but the setters pass nameof explicitly.
        /// </summary>
        public virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }



        /// <summary>
        /// One entry point for subscribing and unsubscribing: true adds func and false removes it.
        /// Removing a handler that was never added leaves the event unchanged, and adding the same
        /// handler twice makes it fire twice.
        /// </summary>
        public void AddPropertyChangedInstance(PropertyChangedEventHandler func, bool isAdd)
        {
            if (isAdd)
                PropertyChanged += func;
            else
                PropertyChanged -= func;
        }



        public tBankAccounts()
        {
            // This goes through the setter, so OnPropertyChanged runs during construction. Only a
            // subclass override could observe it, since no handler can be attached yet.
            this.tbl_Persons1 = new System.Collections.Generic.HashSet<tbl_Persons>();
        }



        public int Id
        {
            get { return _id; }
            set
            {

                if (_id == value)
                    return;
                _id = value;
                OnPropertyChanged(nameof(Id));
            }
        }



        public int BankId
        {
            get { return _bankId; }
            set
            {

                if (_bankId == value)
                    return;
                _bankId = value;
                OnPropertyChanged(nameof(BankId));
            }
        }



        public int PersonId
        {
            get { return _personId; }
            set
            {

                if (_personId == value)
                    return;
                _personId = value;
                OnPropertyChanged(nameof(PersonId));
            }
        }



        public string Description
        {
            get { return _description; }
            set
            {

                // The comparison is ordinal, so a change of case counts as a change. Null over
                // null is a match, but empty over null raises the event.
                if (string.Equals(_description, value, StringComparison.Ordinal))
                    return;
                _description = value;
                OnPropertyChanged(nameof(Description));
            }
        }



        public string AccountNo
        {
            get { return _accountNo; }
            set
            {

                if (string.Equals(_accountNo, value, StringComparison.Ordinal))
                    return;
                _accountNo = value;
                OnPropertyChanged(nameof(AccountNo));
            }
        }



        public byte[] RowVersion
        {
            get { return _rowVersion; }
            set
            {

                // Equals on arrays compares references. A new array with identical bytes still
                // raises the event, while reassigning the same array does not.
                if (Equals(_rowVersion, value))
                    return;
                _rowVersion = value;
                OnPropertyChanged(nameof(RowVersion));
            }
        }



        public virtual tBanks tBanks
        {
            get { return _tBanks; }
            set
            {

                // object.Equals returns early for the same instance or two nulls, and otherwise
                // defers to the target type's own Equals.
                if (Equals(_tBanks, value))
                    return;
                _tBanks = value;
                OnPropertyChanged(nameof(tBanks));
            }
        }



        public virtual tbl_Persons tbl_Persons
        {
            get { return _tbl_Persons; }
            set
            {

                if (Equals(_tbl_Persons, value))
                    return;
                _tbl_Persons = value;
                OnPropertyChanged(nameof(tbl_Persons));
            }
        }



        public virtual ICollection<tbl_Persons> tbl_Persons1
        {
            get { return _tbl_Persons1; }
            set
            {

                // Only replacing the whole collection notifies. Adding or removing items inside it
                // raises nothing from this class.
                if (Equals(_tbl_Persons1, value))
                    return;
                _tbl_Persons1 = value;
                OnPropertyChanged(nameof(tbl_Persons1));
            }
        }




        /// <summary>
        /// Within this class the backing fields are written only by the setters, so every change
        /// made through a property is announced.
        /// </summary>
        private int _id;
        private int _bankId;
        private int _personId;
        private string _description;
        private string _accountNo;
        private byte[] _rowVersion;
        private tBanks _tBanks;
        private tbl_Persons _tbl_Persons;
        private ICollection<tbl_Persons>_tbl_Persons1;




    }
}
