/*
 * Validation metadata for a tSubInsurance row: AgreementId must be at least 1, so an unchosen zero
 * fails. WorkDays and the three amounts accept zero and reject only negatives. Every message
 * inserts the Persian display name at {0}.
 */
using System.ComponentModel.DataAnnotations;
using Sarir.Database.Annonations;

namespace Salary
{
    public class tSubInsuranceDataAnnonation
    {
        [Display(Name = "نام پیمان")]
        [Required(ErrorMessage = "{0} نمی تواند خالی باشد")]
        [Range(1, int.MaxValue, ErrorMessage = "{0} نمی تواند خالی باشد")]
        public int AgreementId { get; set; }


        /// <summary>
        /// WorkDays uses int bounds, so a value above int.MaxValue fails even though the property
        /// is decimal.
        /// </summary>
        [Display(Name = "روزهای کاری")]
        [Required(ErrorMessage = "{0} نمی تواند خالی باشد")]
        [Range(0, int.MaxValue, ErrorMessage = "{0} نمی تواند خالی باشد")]
        public decimal WorkDays { get; set; }


        /// <summary>
        /// With double bounds the decimal is converted to double before comparing. Any non-negative
        /// amount within decimal's range therefore passes.
        /// </summary>
        [Display(Name = "مزایا")]
        [Required(ErrorMessage = "{0} نمی تواند خالی باشد")]
        [Range(0, double.MaxValue, ErrorMessage = "{0} نمی تواند خالی باشد")]
        public decimal Benefit { get; set; }


        [Display(Name = "مبلغ مشمول")]
        [Required(ErrorMessage = "{0} نمی تواند خالی باشد")]
        [Range(0, double.MaxValue, ErrorMessage = "{0} نمی تواند خالی باشد")]
        public decimal Mashmool { get; set; }


        [Display(Name = "مبلغ کل")]
        [Required(ErrorMessage = "{0} نمی تواند خالی باشد")]
        [Range(0, double.MaxValue, ErrorMessage = "{0} نمی تواند خالی باشد")]
        public decimal Total { get; set; }
    }
}
