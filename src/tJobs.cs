/*
 * Entity for a job. The constructor starts its persons and tInsurance collections as empty sets,
 * which link it to the rows that refer to it.
 */
namespace Salary
{
    using System.Collections.Generic;
    
    public partial class tJobs
    {
        public tJobs()
        {
            this.tbl_Persons = new HashSet<tbl_Persons>();
            this.tInsurance = new HashSet<tInsurance>();
        }
    
        public int Id { get; set; }
        public string Name { get; set; }
    
        public virtual ICollection<tbl_Persons> tbl_Persons { get; set; }
        public virtual ICollection<tInsurance> tInsurance { get; set; }
    }
}
