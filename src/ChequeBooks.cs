/*
 * A company's cheque book and the cheques in it.
 */
namespace Salary
{
    using System.Collections.Generic;
    
    public partial class ChequeBooks
    {
        public ChequeBooks()
        {
            // Cheques starts as an empty set, so cheques can be added at once.
            this.Cheques = new HashSet<Cheques>();
        }
    
        public int Id { get; set; }
        public int CompanyId { get; set; }
    
        public virtual ICollection<Cheques> Cheques { get; set; }
        public virtual tCompany tCompany { get; set; }
    }
}
