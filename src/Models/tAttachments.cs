/*
 * Holds an attachment row's fields behind setters that store a new value and raise PropertyChanged
 * only when it differs from the current one. Each setter hands onPropChanged a ready-made
 * event-args object taken from ais, so the class builds no args of its own. Listeners come in
 * through the PropertyChanged event or through AddPropertyChangedInstance, which adds or removes
 * one handler. AttachmentAnnonates is a separate class holding display names and Required checks
 * under the same names as Description and FileName.
 */
using Sarir.Database.Annonations;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System;
using System.ComponentModel;

namespace Salary.Models
{
    public class tAttachment : INotifyPropertyChanged
    {

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Subscribes func when isAdd is true and unsubscribes it otherwise. Adding the same
        /// handler twice makes it run twice per change. Removing one that was never added leaves
        /// the list unchanged.
        /// </summary>
        public void AddPropertyChangedInstance(PropertyChangedEventHandler func, bool isAdd)
        {
            if (isAdd)
            {
                PropertyChanged += func;
            }
            else
            {
                PropertyChanged -= func;
            }

        }
        private int _Id;
        /// <summary>
        /// 0)
        ///  Id: Primary Key
        /// </summary>		

        public int Id
        {
            get { return this._Id; }
            set
            {
                if (this._Id != value)
                {
                    this._Id = value;
                    onPropChanged(ais.Id);
                }
            }
        }

        private string _Description;
        /// <summary>
        /// 1)
        ///  شرح فایل
        /// </summary>		

        public string Description
        {
            get { return this._Description; }
            set
            {
                // Ordinal comparison, so a change in letter case alone counts as a change and
                // raises the event, while assigning null over null raises nothing.
                if (!String.Equals(this._Description, value, StringComparison.Ordinal))
                {
                    this._Description = value;
                    onPropChanged(ais.Description);
                }
            }
        }

        /// <summary>
        /// Setting this does not touch the SentLetters reference, and setting SentLetters does not
        /// update this id, so the two must be kept in step by hand.
        /// </summary>
        private int _fkLetterId;
        /// <summary>
        /// 2)
        ///  fkLetterId: Foreign Key
        /// </summary>		

        public int fkLetterId
        {
            get { return this._fkLetterId; }
            set
            {
                if (this._fkLetterId != value)
                {
                    this._fkLetterId = value;
                    onPropChanged(ais.fkLetterId);
                }
            }
        }

        private string _FileName;
        /// <summary>
        /// 3)
        ///  FileName
        /// </summary>		

        public string FileName
        {
            get { return this._FileName; }
            set
            {
                if (!String.Equals(this._FileName, value, StringComparison.Ordinal))
                {
                    this._FileName = value;
                    onPropChanged(ais.FileName);
                }
            }
        }

        private byte[] _RowVersion;
        /// <summary>
        /// 4)
        ///  RowVersion
        /// </summary>		

        public byte[] RowVersion
        {
            get { return this._RowVersion; }
            set
            {
                // Arrays do not override Equals, so this compares references. Assigning a new
                // array with the same bytes still raises the event, while editing the current
                // array in place raises none.
                if (!Object.Equals(this._RowVersion, value))
                {
                    this._RowVersion = value;
                    onPropChanged(ais.RowVersion);
                }
            }
        }

        private bool _IsInternal;
        /// <summary>
        /// 5)
        ///  IsInternal
        /// </summary>		

        public bool IsInternal
        {
            get { return this._IsInternal; }
            set
            {
                if (this._IsInternal != value)
                {
                    this._IsInternal = value;
                    onPropChanged(ais.IsInternal);
                }
            }
        }

        private SentLetters _SentLetters;
        /// <summary>
        /// 6)
        ///  Child SentLetters where [tAttachment].([fkLetterId]) -> [SentLetters].([Id])
        /// </summary>		

        public virtual SentLetters SentLetters
        {
            get { return this._SentLetters; }
            set
            {
                if (!Object.Equals(this._SentLetters, value))
                {
                    this._SentLetters = value;
                    onPropChanged(ais.SentLetters);
                }
            }
        }

        protected void onPropChanged(PropertyChangedEventArgs eventArgs)
        {
            // The null-conditional call makes a change with no subscribers a no-op.
            PropertyChanged?.Invoke(this, eventArgs);
        }
    }

    public class AttachmentAnnonates
    {

        /// <summary>
        /// Plain Required rejects null, empty and whitespace-only strings, and {0} in the message
        /// is filled with the Display name.
        /// </summary>
        [Display(Name = "شرح فایل")]
        [Required(ErrorMessage = "{0} نمی تواند خالی باشد")]
        public string Description { get; set; }

        [Display(Name = "فایل")]
        [Required(ErrorMessage = "{0} نمی تواند خالی باشد")]
        public string FileName { get; set; }

    }
}
