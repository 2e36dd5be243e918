/*
 * Describes one product model: its code, short and full model names, an explanation, a sub-serial
 * count and two warranty periods. Each product belongs to one category and gathers its type
 * entries and warranty cards.
 */
namespace Salary
{
    using System.Collections.Generic;
    
    public class Products
    {
        public Products()
        {
            // Both collections start empty rather than null.
            this.type = new HashSet<type>();
            this.WarrantyCards = new HashSet<WarrantyCards>();
        }
    
        public int ProductId { get; set; }
        public string Model { get; set; }
        public int NoOfSubSerials { get; set; }
        public int fkCategoryId { get; set; }
        public string Explain { get; set; }
        /// <summary>
        /// The two warranty periods are kept as separate fields, one for b2b and one for b2c, and
        /// as shorts each fits in -32768 to 32767.
        /// </summary>
        public short b2bWarrantyPeriod { get; set; }
        public short b2cWarrantyPeriod { get; set; }
        public string Code { get; set; }
        public string ModelFull { get; set; }
    
        public virtual ProductsCategories ProductsCategories { get; set; }
        public virtual ICollection<type> type { get; set; }
        public virtual ICollection<WarrantyCards> WarrantyCards { get; set; }
    }
}
