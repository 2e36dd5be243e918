/*
 * Entity for a stamp: description, image with width and height, SVG bytes, company and an
 * IsDeleted flag; each stamp also lists the letters that reference it.
 */
namespace Salary.Models
{
    using System.Collections.Generic;
    
    public class Stamps
    {
        public Stamps()
        {
            this.SentLetters = new HashSet<SentLetters>();
        }
    
        public int StampId { get; set; }
        public string Description { get; set; }
        public string Image { get; set; }
        public int Company { get; set; }
        public double StampWidth { get; set; }
        public double StampHeight { get; set; }
        public byte[] SVG { get; set; }
        public bool IsDeleted { get; set; }
        public byte[] RowVersion { get; set; }
    
        public virtual ICollection<SentLetters> SentLetters { get; set; }
    }
}
