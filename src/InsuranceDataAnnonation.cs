/*
 * Validation metadata for an insurance record's work days and amounts. Each property pairs a
 * Persian display name with Required and a zero lower bound, and the display name is substituted
 * for {0} in every error message.
 */
using System.ComponentModel.DataAnnotations;
using Sarir.Database.Annonations;

namespace Salary
{
    /// <summary>
    /// Range starts at 0, so zero passes and only negatives fail, still with the "cannot be
    /// empty" text.
    /// </summary>
    public class InsuranceDataAnnonation
    {
        /// <summary>
        /// WorkDays uses int bounds, so values above int.MaxValue fail. The three amounts below use
        /// double bounds and convert the decimal to double before comparing.
        /// </summary>
        [Display(Name = "روزهای کاری")]
        [Required(ErrorMessage = "{0} نمی تواند خالی باشد")]
        [Range(0,int.MaxValue, ErrorMessage = "{0} نمی تواند خالی باشد")]
        public decimal WorkDays {get; set;}


        [Display(Name = "مزایا")]
        [Required(ErrorMessage = "{0} نمی تواند خالی باشد")]
        [Range(0, double.MaxValue, ErrorMessage = "{0} نمی تواند خالی باشد")]
        public decimal Benefit {get; set;}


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
