/*
 * Lookup of sex descriptions, listing the persons that reference each entry.
 */
namespace Salary
{
    using System.Collections.Generic;
    
    public partial class tSex
    {
        public tSex()
        {
            this.tbl_Persons = new HashSet<tbl_Persons>();
        }
    
        public int Id { get; set; }
        public string Description { get; set; }
    
        public virtual ICollection<tbl_Persons> tbl_Persons { get; set; }
    }
}
