/*
 * Validation metadata for a presence record: fkWorkType must be at least 1, so an unset zero fails
 * with the "cannot be empty" message.
 */
using System.ComponentModel.DataAnnotations;
using Sarir.Database.Annonations;

namespace Salary
{
    public class PresencesDataAnnonation
    {
        [Display(Name = "نوع حضور‌")]
        [Required(ErrorMessage = "{0} نمی تواند خالی باشد")]
        [Range(1, int.MaxValue, ErrorMessage = "{0} نمی تواند خالی باشد")]
        public int fkWorkType { get; set; }
    }
}
