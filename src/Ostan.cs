/*
 * Holds one Ostan row: id, local and English titles, a required country id, an optional TTMS_Code
 * and a row version. It also links to its Countries record and to related addresses, customers and
 * Shahrestan rows.
 */
namespace Salary
{
    using System;
    using System.Collections.Generic;
    
    public class Ostan
    {
        public Ostan()
        {
            // All three collections start empty, so callers can add to them on a new instance
            // without a null check.
            this.Addresses = new HashSet<Addresses>();
            this.customers = new HashSet<customers>();
            this.Shahrestan = new HashSet<Shahrestan>();
        }
    
        public int ID { get; set; }
        public string Title { get; set; }
        public int fkCountryID { get; set; }
        public string TitleEnglish { get; set; }
        /// <summary>
        /// Nullable, so a row may have no TTMS_Code at all, which is distinct from zero.
        /// </summary>
        public Nullable<int> TTMS_Code { get; set; }
        public byte[] RowVersion { get; set; }
    
        public virtual ICollection<Addresses> Addresses { get; set; }
        public virtual Countries Countries { get; set; }
        public virtual ICollection<customers> customers { get; set; }
        public virtual ICollection<Shahrestan> Shahrestan { get; set; }
    }
}
