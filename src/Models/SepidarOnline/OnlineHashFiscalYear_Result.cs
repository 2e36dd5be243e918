/*
 * Pairs a fiscal year id with the hash bytes OnlineHashFiscalYear returns.
 */
namespace Salary.Models.SepidarOnline
{
    public class OnlineHashFiscalYear_Result
    {
        public int FiscalYearId { get; set; }
        public byte[] Hash { get; set; }
    }
}
