/*
 * Entity row that links one warranty card to one component through two integer keys, with a
 * free-text note and navigation properties to both.
 */
namespace Salary
{
    public class WarrantyCardsComponents
    {
        public int Id { get; set; }
        public int fkWarrantyCardId { get; set; }
        public string Explain { get; set; }
        public int fkComponentId { get; set; }
    
        public virtual Component Component { get; set; }
        public virtual WarrantyCards WarrantyCards { get; set; }
    }
}
