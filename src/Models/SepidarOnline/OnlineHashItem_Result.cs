/*
 * Pairs an item id with the hash bytes OnlineHashItem returns.
 */
namespace Salary.Models.SepidarOnline
{
    public class OnlineHashItem_Result
    {
        public int ItemID { get; set; }
        public byte[] Hash { get; set; }
    }
}
