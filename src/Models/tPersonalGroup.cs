/*
 * Defines two change-notifying entities and two attribute-only classes. Groups and tFiles keep
 * each value in a private field and, through onPropChanged, raise PropertyChanged with an args
 * object taken from ais only when the new value differs from the old. Strings are compared
 * ordinally, and arrays, collections and references by Object.Equals. Both constructors fill their
 * navigation collections with empty HashSet instances, so a new object can be added to at once.
 * tFiles, unlike Groups, also offers AddPropertyChangedInstance for adding or removing a handler,
 * while tFilesAnnonates and GroupsAnnonate pair display names and validation attributes with
 * matching property names.
 */
using Sarir.Database.Annonations;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System;
using System.ComponentModel;

namespace Salary.Models
{
    public class Groups : INotifyPropertyChanged
    {
        public Groups()
        {
            // This goes through the Recepiants setter, but no listener can be attached yet, so no
            // event is seen. The HashSet keeps one entry per Recepiants instance, since Recepiants
            // does not override Equals.
            this.Recepiants = new HashSet<Recepiants>();
        }

        private int _GroupId;
        /// <summary>
        /// 0)
        ///  groupId: Primary Key
        /// </summary>		

        public int GroupId
        {
            get { return this._GroupId; }
            set
            {
                if (this._GroupId != value)
                {
                    this._GroupId = value;
                    onPropChanged(ais.GroupId);
                }
            }
        }

        private string _Title;
        /// <summary>
        /// 1)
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

        private string _Description;
        /// <summary>
        /// 2)
        ///  description
        /// </summary>		

        public string Description
        {
            get { return this._Description; }
            set
            {
                if (!String.Equals(this._Description, value, StringComparison.Ordinal))
                {
                    this._Description = value;
                    onPropChanged(ais.Description);
                }
            }
        }

        private int _Company;
        /// <summary>
        /// 3)
        ///  Company
        /// </summary>		

        public int Company
        {
            get { return this._Company; }
            set
            {
                // Plain integer compared by value, so assigning 0 to a new object, whose field
                // already defaults to 0, raises nothing.
                if (this._Company != value)
                {
                    this._Company = value;
                    onPropChanged(ais.Company);
                }
            }
        }

        private string _Email;
        /// <summary>
        /// 4)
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
        /// Setting this only stores the flag and raises the event. Nothing in this class removes
        /// the group or its Recepiants.
        /// </summary>
        private bool _IsDeleted;
        /// <summary>
        /// 5)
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
        /// 6)
        ///  RowVersion
        /// </summary>		

        public byte[] RowVersion
        {
            get { return this._RowVersion; }
            set
            {
                // Compares array references, so an equal copy still raises the event and in-place
                // edits raise none.
                if (!Object.Equals(this._RowVersion, value))
                {
                    this._RowVersion = value;
                    onPropChanged(ais.RowVersion);
                }
            }
        }

        /// <summary>
        /// Replacing the whole collection raises the event. Adding or removing items goes through
        /// the collection and never through this setter, so it raises no PropertyChanged here.
        /// </summary>
        private ICollection<Recepiants> _Recepiants;
        /// <summary>
        /// 7)
        ///  Navigation property: Recepiants
        /// </summary>		

        public virtual ICollection<Recepiants> Recepiants
        {
            get { return this._Recepiants; }
            set
            {
                if (!Object.Equals(this._Recepiants, value))
                {
                    this._Recepiants = value;
                    onPropChanged(ais.Recepiants);
                }
            }
        }

        /// <summary>
        /// Groups has no AddPropertyChangedInstance, so callers attach with += and detach with -=
        /// directly.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        protected void onPropChanged(PropertyChangedEventArgs eventArgs)
        {
            PropertyChanged?.Invoke(this, eventArgs);
        }
    }

    // 1 relations

    public class tFiles : INotifyPropertyChanged
    {

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Same add-or-remove switch as on tAttachment: a false isAdd removes func, and a duplicate
        /// add runs it twice.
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
        /// <summary>
        /// Gives all three navigation collections empty sets before any listener exists. These
        /// assignments therefore raise nothing visible, and the collections start non-null.
        /// </summary>
        public tFiles()
        {
            this.SentLetters = new HashSet<SentLetters>();
            this.CoverTemplate = new HashSet<CoverTemplate>();
            this.TextTemplate = new HashSet<TextTemplate>();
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

        /// <summary>
        /// Reference comparison: a freshly loaded array with the same content still counts as a
        /// change.
        /// </summary>
        private byte[] _BiranyFile;
        /// <summary>
        /// 1)
        ///  فایل متن نامه
        /// </summary>		
        public byte[] BiranyFile
        {
            get { return this._BiranyFile; }
            set
            {
                if (!Object.Equals(this._BiranyFile, value))
                {
                    this._BiranyFile = value;
                    onPropChanged(ais.BiranyFile);
                }
            }
        }

        private byte[] _RowVersion;
        /// <summary>
        /// 2)
        ///  RowVersion
        /// </summary>		

        public byte[] RowVersion
        {
            get { return this._RowVersion; }
            set
            {
                if (!Object.Equals(this._RowVersion, value))
                {
                    this._RowVersion = value;
                    onPropChanged(ais.RowVersion);
                }
            }
        }

        private ICollection<SentLetters> _SentLetters;
        /// <summary>
        /// 3)
        ///  Navigation property: SentLetters
        /// </summary>		

        public virtual ICollection<SentLetters> SentLetters
        {
            get { return this._SentLetters; }
            set
            {
                // Same reference rule for collections: swapping in another set with equal members
                // still raises the event.
                if (!Object.Equals(this._SentLetters, value))
                {
                    this._SentLetters = value;
                    onPropChanged(ais.SentLetters);
                }
            }
        }

        private ICollection<CoverTemplate> _CoverTemplate;
        /// <summary>
        /// 4)
        ///  Navigation property: CoverTemplate
        /// </summary>		

        public virtual ICollection<CoverTemplate> CoverTemplate
        {
            get { return this._CoverTemplate; }
            set
            {
                if (!Object.Equals(this._CoverTemplate, value))
                {
                    this._CoverTemplate = value;
                    onPropChanged(ais.CoverTemplate);
                }
            }
        }

        private ICollection<TextTemplate> _TextTemplate;
        /// <summary>
        /// 5)
        ///  Navigation property: TextTemplate
        /// </summary>		

        public virtual ICollection<TextTemplate> TextTemplate
        {
            get { return this._TextTemplate; }
            set
            {
                if (!Object.Equals(this._TextTemplate, value))
                {
                    this._TextTemplate = value;
                    onPropChanged(ais.TextTemplate);
                }
            }
        }

        protected void onPropChanged(PropertyChangedEventArgs eventArgs)
        {
            PropertyChanged?.Invoke(this, eventArgs);
        }

    }

    /// <summary>
    /// Gives BiranyFile a display name and a ConcurrencyFile attribute constructed with ".docx" and
    /// false.
    /// </summary>
    public class tFilesAnnonates
    {
        /// <summary>
        /// 1)
        ///  فایل متن نامه
        /// </summary>		
        [Display(Name = "فایل متن نامه")]
        [ConcurrencyFile(".docx", false)]
        public byte[] BiranyFile { get; set; }

    }

    /// <summary>
    /// Internal, so only this assembly can refer to it.
    /// </summary>
    internal class GroupsAnnonate
    {

        [Display(Name = "عنوان")]
        [Required(ErrorMessage = "{0} نمی تواند خالی باشد")]
        public string Title { get; set; }

        /// <summary>
        /// AllowEmptyStrings = true lets an empty Description pass while null still fails. The
        /// plain Required on Title also rejects empty and whitespace-only text.
        /// </summary>
        [Display(Name = "عنوان در نامه")]
        [Required(AllowEmptyStrings = true, ErrorMessage = "{0} نمی تواند خالی باشد")]
        public string Description { get; set; }

    }
}
