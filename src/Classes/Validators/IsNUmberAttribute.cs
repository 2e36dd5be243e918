using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace Salary.Classes.Validators
{
    /// <summary>
    /// The text may hold digits only; an empty value passes (Required checks presence).
    /// </summary>
    public class IsNUmberAttribute : ValidationAttribute
    {
        public IsNUmberAttribute() : base("{0} باید عدد باشد")
        {
        }

        public override bool IsValid(object value)
        {
            var text = value?.ToString();
            return string.IsNullOrEmpty(text) || text.All(char.IsDigit);
        }
    }
}
