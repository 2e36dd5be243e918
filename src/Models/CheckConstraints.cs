/*
 * Holds a name and a description as two settable strings.
 */
namespace Salary.Models
{
    public class CheckConstraints
    {
        public string name { get; set; }
        public string Description { get; set; }
    }
}
