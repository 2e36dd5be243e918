/*
 * Holds a person's id, first and last name and optional age, with no links to other records.
 */
namespace Salary
{
    using System;
    
    public partial class tbl_OmegaFormalHeader
    {
        public int Personid { get; set; }
        public string LastName { get; set; }
        public string FirstName { get; set; }
        public Nullable<int> Age { get; set; }
    }
}
