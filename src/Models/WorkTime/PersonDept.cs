/*
 * Extends View_Dept with a free-text Explain string for each record.
 */
namespace Salary.Models.WorkTime
{
    public class PersonDept : View_Dept
    {
        public string Explain { get; set; }
    }
}
