/*
 * Validation and display metadata for the editable fields of a sent letter, with property names
 * matching those on SentLetters; each {0} in a message is replaced by the property's Display name.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Salary.Models
{
    public class SentLettersAnnonates
    {
        /// <summary>
        /// Required cannot fail on a non-nullable int, so it is the Range starting at 1 that
        /// rejects the default 0 left by an unchosen key, with the same message text as Required;
        /// the other key fields repeat this pattern.
        /// </summary>
        [Display(Name = "گیرنده نامه")]
        [Required(ErrorMessage = "{0} نمی تواند خالی باشد")]
        [Range(1, int.MaxValue, ErrorMessage = "{0} نمی تواند خالی باشد")]
        [Sarir.Database.Annonations.DisplayRelation("Recepiants", "Title")]
        public int fkRecepiantId { get; set; }
        [Display(Name = "امضا کننده")]
        [Required(ErrorMessage = "{0} نمی تواند خالی باشد")]
        [Range(1, int.MaxValue, ErrorMessage = "{0} نمی تواند خالی باشد")]
        [Sarir.Database.Annonations.DisplayRelation("Signers", "Title")]
        public int fkSignerId { get; set; }
        [Display(Name = "مهر")]
        [Required(ErrorMessage = "{0} نمی تواند خالی باشد")]
        [Range(1, int.MaxValue, ErrorMessage = "{0} نمی تواند خالی باشد")]
        [Sarir.Database.Annonations.DisplayRelation("Stamps", "Description")]
        public int fkStampId { get; set; }
        
        [Display(Name = "عنوان")]
        [Required(ErrorMessage = "{0} نمی تواند خالی باشد")]
        [MaxLength(150, ErrorMessage = "حداکثر طول {0} برابر ۱۵۰ است")]
        public string Subject { get; set; }
        /// <summary>
        /// TextId carries no validation attributes, so it may be left null.
        /// </summary>
        [Display(Name = "متن نامه")]
        public Nullable<int> TextId { get; set; }
        [Display(Name = "الگوی متن")]
        [Sarir.Database.Annonations.DisplayRelation("TextTemplate", "Title")]
        public Nullable<int> fkTextTemplate { get; set; }
        [Display(Name = "الگوی کاور")]
        [Required(ErrorMessage = "{0} نمی تواند خالی باشد")]
        [Range(1, int.MaxValue, ErrorMessage = "{0} نمی تواند خالی باشد")]
        [Sarir.Database.Annonations.DisplayRelation("CoverTemplate", "Title")]
        public int fkTemplete { get; set; }
        /// <summary>
        /// Range starts at 1000, so a shown number of 999 fails with the same message as a missing
        /// value.
        /// </summary>
        [Display(Name = "شماره نامه")]
        [Required(ErrorMessage = "{0} نمی تواند خالی باشد")]
        [Range(1000, int.MaxValue, ErrorMessage = "{0} نمی تواند خالی باشد")]
        public int ShownId { get; set; }
        [Display(Name = "سطح محرمانگی")]
        [Required(ErrorMessage = "{0} نمی تواند خالی باشد")]
        [Range(1, int.MaxValue, ErrorMessage = "{0} نمی تواند خالی باشد")]
        [Sarir.Database.Annonations.DisplayRelation("ConfidentialityLevel", "Description")]
        public int fkCofidentailityLevelId { get; set; }
    }
}
