/*
 * Carries validation and display metadata for a sub-mission's type, start and end fields. In each
 * error message, {0} is replaced by that field's display name.
 */
namespace Salary
{
    using System;

    public class tSubMissionsDataAnnonation
    {
        /// <summary>
        /// Range starting at 1 rejects 0, the default of a non-nullable int, which Required alone
        /// would accept.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "نوع زیر ماموریت\u200C")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "{0} نمی تواند خالی باشد")]
        [System.ComponentModel.DataAnnotations.Range(1, int.MaxValue, ErrorMessage = "{0} نمی تواند خالی باشد")]
        public int fkType { get; set; }
        [System.ComponentModel.DataAnnotations.Display(Name = "ساعت شروع\u200C")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "{0} نمی تواند خالی باشد")]
        public System.TimeSpan Start { get; set; }
        [System.ComponentModel.DataAnnotations.Display(Name = "ساعت پایان\u200C")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "{0} نمی تواند خالی باشد")]
        public System.TimeSpan End { get; set; }
    }
}
