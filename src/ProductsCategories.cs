/*
 * Groups products under a described category that belongs to one company.
 */
namespace Salary
{
    using System.Collections.Generic;
    
    public class ProductsCategories
    {
        public ProductsCategories()
        {
            // Starts empty, so a new category has no products until some are added.
            this.Products = new HashSet<Products>();
        }
    
        public int ProductCategoryId { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// The required company id pairs with the tCompany navigation below.
        /// </summary>
        public int CompanyId { get; set; }
    
        public virtual ICollection<Products> Products { get; set; }
        public virtual tCompany tCompany { get; set; }
    }
}
