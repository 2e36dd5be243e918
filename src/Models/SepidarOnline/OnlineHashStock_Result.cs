/*
 * Pairs a stock id with the hash bytes OnlineHashStock returns.
 */
namespace Salary.Models.SepidarOnline
{
    public class OnlineHashStock_Result
    {
        public int StockId { get; set; }
        public byte[] Hash { get; set; }
    }
}
