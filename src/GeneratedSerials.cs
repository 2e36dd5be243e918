/*
 * Entity that ties a generated serial record to its owning company.
 */
namespace Salary
{
    public partial class GeneratedSerials
    {
        public int Id { get; set; }
        public int CompanyId { get; set; }
    
        public virtual tCompany tCompany { get; set; }
    }
}
