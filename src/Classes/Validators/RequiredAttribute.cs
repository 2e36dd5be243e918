using System.ComponentModel.DataAnnotations;

namespace Salary.Classes.Validators
{
    /// <summary>
    /// Required, or with CheckProperty set, required only while that property of the same object
    /// equals CheckProptertyValue.
    /// </summary>
    public class RequiredAttribute : System.ComponentModel.DataAnnotations.RequiredAttribute
    {
        public string CheckProperty { get; set; }
        public int CheckProptertyValue { get; set; }

        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            if (CheckProperty != null)
            {
                var other = validationContext.ObjectType.GetProperty(CheckProperty)?.GetValue(validationContext.ObjectInstance);
                if (other == null || System.Convert.ToInt32(other) != CheckProptertyValue)
                    return ValidationResult.Success;
            }
            return base.IsValid(value, validationContext);
        }
    }
}
