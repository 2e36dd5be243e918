/*
 * Holds a month's id and name together with the tbl_Salaries entries that refer to it.
 */
namespace Salary
{
    using System.Collections.Generic;
    
    public class Months
    {
        public Months()
        {
            // Starts as an empty set, so the collection is never null on a new instance.
            this.tbl_Salaries = new HashSet<tbl_Salaries>();
        }
    
        public int pkId { get; set; }
        public string Name { get; set; }
    
        public virtual ICollection<tbl_Salaries> tbl_Salaries { get; set; }
    }
}
