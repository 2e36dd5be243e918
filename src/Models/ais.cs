/*
 * Caches one PropertyChangedEventArgs per property name, so that setters pass a ready instance to
 * PropertyChanged instead of allocating a new one on every change. Each field is static readonly
 * and shared by every entity class and instance that raises it. Because PropertyName has no
 * setter, a listener cannot alter a shared instance. Each name comes from nameof on the field
 * itself, so a field reports exactly its own spelling, including Recepiants and BiranyFile. The
 * property it stands for must be spelled the same way, or a listener that compares names will not
 * match.
 */
using System.ComponentModel;

namespace Salary.Models
{
    /// <summary>
    /// One shared PropertyChangedEventArgs per property name, for the letter entities' setters.
    /// </summary>
    public static class ais
    {
        /// <summary>
        /// nameof(Id) resolves to this field, so PropertyName is the string Id.
        /// </summary>
        public static readonly PropertyChangedEventArgs Id = new PropertyChangedEventArgs(nameof(Id));
        public static readonly PropertyChangedEventArgs Title = new PropertyChangedEventArgs(nameof(Title));
        public static readonly PropertyChangedEventArgs Description = new PropertyChangedEventArgs(nameof(Description));
        public static readonly PropertyChangedEventArgs Company = new PropertyChangedEventArgs(nameof(Company));
        public static readonly PropertyChangedEventArgs Email = new PropertyChangedEventArgs(nameof(Email));
        public static readonly PropertyChangedEventArgs IsDeleted = new PropertyChangedEventArgs(nameof(IsDeleted));
        /// <summary>
        /// Used by any entity that has a RowVersion property; that property's change is reported
        /// under this one shared instance.
        /// </summary>
        public static readonly PropertyChangedEventArgs RowVersion = new PropertyChangedEventArgs(nameof(RowVersion));
        public static readonly PropertyChangedEventArgs GroupId = new PropertyChangedEventArgs(nameof(GroupId));
        public static readonly PropertyChangedEventArgs Recepiants = new PropertyChangedEventArgs(nameof(Recepiants));
        public static readonly PropertyChangedEventArgs BiranyFile = new PropertyChangedEventArgs(nameof(BiranyFile));
        public static readonly PropertyChangedEventArgs SentLetters = new PropertyChangedEventArgs(nameof(SentLetters));
        public static readonly PropertyChangedEventArgs CoverTemplate = new PropertyChangedEventArgs(nameof(CoverTemplate));
        public static readonly PropertyChangedEventArgs TextTemplate = new PropertyChangedEventArgs(nameof(TextTemplate));
        public static readonly PropertyChangedEventArgs FileName = new PropertyChangedEventArgs(nameof(FileName));
        /// <summary>
        /// Name matching in PropertyChanged is case-sensitive, so the lowercase fk prefix here must
        /// match the property exactly.
        /// </summary>
        public static readonly PropertyChangedEventArgs fkLetterId = new PropertyChangedEventArgs(nameof(fkLetterId));
        public static readonly PropertyChangedEventArgs IsInternal = new PropertyChangedEventArgs(nameof(IsInternal));
        public static readonly PropertyChangedEventArgs RecepiantId = new PropertyChangedEventArgs(nameof(RecepiantId));
        public static readonly PropertyChangedEventArgs FullName = new PropertyChangedEventArgs(nameof(FullName));
        public static readonly PropertyChangedEventArgs JobTitle = new PropertyChangedEventArgs(nameof(JobTitle));
        public static readonly PropertyChangedEventArgs fkGroupId = new PropertyChangedEventArgs(nameof(fkGroupId));
        /// <summary>
        /// When a property is renamed, its field here must be renamed with it, or listeners will
        /// still receive the old name.
        /// </summary>
        public static readonly PropertyChangedEventArgs Groups = new PropertyChangedEventArgs(nameof(Groups));
    }
}
