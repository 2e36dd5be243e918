/*
 * Describes an item type: its model data, warranty period, the main category it belongs to, and
 * the components and products of that type.
 */
namespace Salary
{
    using System.Collections.Generic;
    
    public partial class type
    {
        public type()
        {
            this.Component = new HashSet<Component>();
            this.Products = new HashSet<Products>();
        }
    
        public int ID { get; set; }
        public string type1 { get; set; }
        public string ComName { get; set; }
        public string ComModel { get; set; }
        /// <summary>
        /// WarrantyPeriod is a required integer, so every type carries a value, possibly zero.
        /// </summary>
        public int WarrantyPeriod { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Links the type to its category in the TypeMainCategory tree.
        /// </summary>
        public int fkMainCategory { get; set; }
    
        public virtual ICollection<Component> Component { get; set; }
        public virtual TypeMainCategory TypeMainCategory { get; set; }
        public virtual ICollection<Products> Products { get; set; }
    }
}
