/*
 * One SMS text template per company row, identified by TextCode. Login loads the current company's
 * templates.
 */
namespace Salary
{
    public partial class tMelliPayamak
    {
        public int Id { get; set; }
        public int CompanyId { get; set; }
        public string Explain { get; set; }
        public int TextCode { get; set; }
        public string Description { get; set; }
    
        public virtual tCompany tCompany { get; set; }
    }
}
