/*
 * An address record with contact numbers and its Countries, Ostan and Shahrestan. It links to one
 * customer and also to a collection of customers.
 */
namespace Salary
{
    using System.Collections.Generic;
    
    public partial class Addresses
    {
        public Addresses()
        {
            // The collection starts as an empty set, so customers can be added before any are
            // loaded.
            this.customers1 = new HashSet<customers>();
        }
    
        public int pkID { get; set; }
        public string Name { get; set; }
        public string Address { get; set; }
        public string PostalCode { get; set; }
        public string Phone { get; set; }
        public string Mobile { get; set; }
        public byte[] RowVersion { get; set; }
    
        public virtual Countries Countries { get; set; }
        public virtual Ostan Ostan { get; set; }
        public virtual Shahrestan Shahrestan { get; set; }
        public virtual customers customers { get; set; }
        public virtual ICollection<customers> customers1 { get; set; }
    }
}
