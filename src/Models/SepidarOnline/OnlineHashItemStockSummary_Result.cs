/*
 * Pairs a stock summary id with the hash bytes OnlineHashItemStockSummary returns.
 */
namespace Salary.Models.SepidarOnline
{
    public class OnlineHashItemStockSummary_Result
    {
        public int ItemStockSummaryId { get; set; }
        public byte[] Hash { get; set; }
    }
}
