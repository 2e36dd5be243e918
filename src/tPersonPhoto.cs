/*
 * Stores one photo per person as raw image bytes, keyed by PersonId.
 */
namespace Salary
{
    public partial class tPersonPhoto
    {
        public int PersonId { get; set; }
        public byte[] Photo { get; set; }
        public byte[] RowVersion { get; set; }
    
        public virtual tbl_Persons tbl_Persons { get; set; }
    }
}
