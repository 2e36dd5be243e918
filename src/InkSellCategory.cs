/*
 * Ink category with a sell and a buy cost; ShowInList is nullable, so null is a third state
 * besides true and false.
 */
namespace Salary
{
    using System;
    
    public partial class InkSellCategory
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public Nullable<int> SellCost { get; set; }
        public Nullable<int> BuyCost { get; set; }
        public Nullable<bool> ShowInList { get; set; }
    }
}
