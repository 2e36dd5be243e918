/*
 * Defines the Recepiants entity, which notifies listeners of each value change through the same
 * field-plus-setter pattern, and an internal class of display and validation attributes for three
 * of its properties. Every setter stores the value and calls onPropChanged with an args object
 * from ais only when the value differs. Strings are compared ordinally, and arrays and references
 * with Object.Equals. A Recepiants belongs to one Groups through fkGroupId and the Groups
 * reference, and holds a set of SentLetters created empty in the constructor.
 */
using Sarir.Database.Annonations;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System;
using System.ComponentModel;

namespace Salary.Models
{
    public class Recepiants : INotifyPropertyChanged
    {
        /// <summary>
        /// The SentLetters assignment goes through the setter before any listener can subscribe, so
        /// no event reaches anyone, and the set starts empty rather than null.
        /// </summary>
        public Recepiants()
        {
            this.SentLetters = new HashSet<SentLetters>();
        }

        private int _RecepiantId;
        /// <summary>
        /// 0)
        ///  recepiantId: Primary Key
        /// </summary>		

        public int RecepiantId
        {
            get { return this._RecepiantId; }
            set
            {
                if (this._RecepiantId != value)
                {
                    this._RecepiantId = value;
                    onPropChanged(ais.RecepiantId);
                }
            }
        }

        private string _FullName;
        /// <summary>
        /// 1)
        ///  fullName
        /// </summary>		

        public string FullName
        {
            get { return this._FullName; }
            set
            {
                if (!String.Equals(this._FullName, value, StringComparison.Ordinal))
                {
                    this._FullName = value;
                    onPropChanged(ais.FullName);
                }
            }
        }

        private string _JobTitle;
        /// <summary>
        /// 2)
        ///  jobTitle
        /// </summary>		

        public string JobTitle
        {
            get { return this._JobTitle; }
            set
            {
                if (!String.Equals(this._JobTitle, value, StringComparison.Ordinal))
                {
                    this._JobTitle = value;
                    onPropChanged(ais.JobTitle);
                }
            }
        }

        private string _Title;
        /// <summary>
        /// 3)
        ///  title
        /// </summary>		

        public string Title
        {
            get { return this._Title; }
            set
            {
                if (!String.Equals(this._Title, value, StringComparison.Ordinal))
                {
                    this._Title = value;
                    onPropChanged(ais.Title);
                }
            }
        }

        /// <summary>
        /// Independent of the Groups reference: setting either one leaves the other as it was.
        /// Changing the group through one therefore leaves the other stale until it is set too.
        /// </summary>
        private int _fkGroupId;
        /// <summary>
        /// 4)
        ///  fkGroupId: Foreign Key
        /// </summary>		

        public int fkGroupId
        {
            get { return this._fkGroupId; }
            set
            {
                if (this._fkGroupId != value)
                {
                    this._fkGroupId = value;
                    onPropChanged(ais.fkGroupId);
                }
            }
        }

        private string _Email;
        /// <summary>
        /// 5)
        ///  email
        /// </summary>		

        public string Email
        {
            get { return this._Email; }
            set
            {
                if (!String.Equals(this._Email, value, StringComparison.Ordinal))
                {
                    this._Email = value;
                    onPropChanged(ais.Email);
                }
            }
        }

        /// <summary>
        /// Only flips the flag and raises the event. The recipient stays in its group's Recepiants
        /// set.
        /// </summary>
        private bool _IsDeleted;
        /// <summary>
        /// 6)
        ///  IsDeleted
        /// </summary>		
        public bool IsDeleted
        {
            get { return this._IsDeleted; }
            set
            {
                if (this._IsDeleted != value)
                {
                    this._IsDeleted = value;
                    onPropChanged(ais.IsDeleted);
                }
            }
        }


        private byte[] _RowVersion;
        /// <summary>
        /// 7)
        ///  RowVersion
        /// </summary>		

        public byte[] RowVersion
        {
            get { return this._RowVersion; }
            set
            {
                // Reference comparison of arrays, so assigning an equal copy raises the event.
                if (!Object.Equals(this._RowVersion, value))
                {
                    this._RowVersion = value;
                    onPropChanged(ais.RowVersion);
                }
            }
        }

        private Groups _Groups;
        /// <summary>
        /// 8)
        ///  Child Groups where [Recepiants].([fkGroupId]) -&gt; [Groups].([GroupId])
        /// </summary>		

        public virtual Groups Groups
        {
            get { return this._Groups; }
            set
            {
                // Groups does not override Equals, so this is a reference check. A different
                // instance carrying the same GroupId still raises the event.
                if (!Object.Equals(this._Groups, value))
                {
                    this._Groups = value;
                    onPropChanged(ais.Groups);
                }
            }
        }

        private ICollection<SentLetters> _SentLetters;
        /// <summary>
        /// 9)
        ///  Navigation property: SentLetters
        /// </summary>		

        public virtual ICollection<SentLetters> SentLetters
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

        /// <summary>
        /// No AddPropertyChangedInstance here, so handlers are attached and removed with += and -=.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        protected void onPropChanged(PropertyChangedEventArgs eventArgs)
        {
            PropertyChanged?.Invoke(this, eventArgs);
        }
    }

    // 2 relations
    internal class RecepiantsAnnonate
    {

        /// <summary>
        /// FullName has only a display name, so these attributes set no rule for it. JobTitle
        /// accepts an empty string but not null. Title's plain Required rejects null, empty and
        /// whitespace-only text.
        /// </summary>
        [Display(Name = "نام در نامه")]
        public string FullName { get; set; }

        [Display(Name = "سمت شغلی در نامه")]
        [Required(AllowEmptyStrings = true, ErrorMessage = "{0} نمی تواند خالی باشد")]
        public string JobTitle { get; set; }

        [Display(Name = "عنوان")]
        [Required(ErrorMessage = "{0} نمی تواند خالی باشد")] 
        public string  Title { get; set; }

    }
}
