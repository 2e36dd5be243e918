/*
 * Stores a named query text per company, with a row version and a link to its tCompany record.
 */
namespace Salary
{
    public class Queries
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Query { get; set; }
        public int CompanyId { get; set; }
        public byte[] RowVersion { get; set; }
    
        public virtual tCompany tCompany { get; set; }
    }
}
