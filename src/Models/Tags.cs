/*
 * Tag entity scoped by CompanyId; its SentLetters collection pairs with the Tags collection on
 * SentLetters, so tags and letters relate many to many.
 */
namespace Salary.Models
{
    using System.Collections.Generic;
    
    public class Tags
    {
        public Tags()
        {
            this.SentLetters = new HashSet<SentLetters>();
        }
    
        public int Id { get; set; }
        public int CompanyId { get; set; }
        public string Name { get; set; }
        public byte[] RowVersion { get; set; }
    
        public virtual ICollection<SentLetters> SentLetters { get; set; }
    }
}
