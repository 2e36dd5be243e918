/*
 * Holds one Shahrestan row with its parent Ostan id, local and English titles, an optional
 * TTMS_Code and a row version. It also links to addresses, customers and the parent Ostan.
 */
namespace Salary
{
    using System;
    using System.Collections.Generic;
    
    public class Shahrestan
    {
        public Shahrestan()
        {
            // Both collections start empty, so a new instance can take entries at once.
            this.Addresses = new HashSet<Addresses>();
            this.customers = new HashSet<customers>();
        }
    
        public int ID { get; set; }
        /// <summary>
        /// This required parent id pairs with the Ostan navigation below.
        /// </summary>
        public int fkOstanID { get; set; }
        public string Title { get; set; }
        public string TitleEnglish { get; set; }
        public Nullable<int> TTMS_Code { get; set; }
        public byte[] RowVersion { get; set; }
    
        public virtual ICollection<Addresses> Addresses { get; set; }
        public virtual ICollection<customers> customers { get; set; }
        public virtual Ostan Ostan { get; set; }
    }
}
