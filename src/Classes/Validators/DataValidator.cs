using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Salary.Classes.Validators
{
    public static class DataValidator
    {
        /// <summary>
        /// Checks every validation attribute of the object's properties; results holds one entry
        /// per failed check.
        /// </summary>
        public static bool Validate(object obj, out ICollection<ValidationResult> results)
        {
            results = new List<ValidationResult>();
            return Validator.TryValidateObject(obj, new ValidationContext(obj), results, true);
        }
    }
}
