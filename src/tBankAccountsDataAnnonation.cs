/*
 * Validation metadata for a bank account: BankId must be at least 1, so an unselected zero is
 * rejected. Description and AccountNo are Required, which by default also rejects empty or
 * whitespace strings.
 */
using System.ComponentModel.DataAnnotations;
using Sarir.Database.Annonations;

namespace Salary
{
    public class tBankAccountsDataAnnonation
    {
        [Display(Name = "نام بانک‌")]
        [Required(ErrorMessage = "{0} نمی تواند خالی باشد")]
        [Range(1, int.MaxValue, ErrorMessage = "{0} نمی تواند خالی باشد")]
        public int BankId { get; set; }


        [Display(Name = "شرح‌")]
        [Required(ErrorMessage = "{0} نمی تواند خالی باشد")]
        public string Description { get; set; }


        [Display(Name = "شماره حساب‌")]
        [Required(ErrorMessage = "{0} نمی تواند خالی باشد")]
        public string AccountNo { get; set; }

    }
}
