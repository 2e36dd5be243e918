/*
 * Shapes one row of an invoice line listing: an optional row number, the header's two
 * coefficients, the good's name, and computed totals and tax.
 */
using System.Security.Cryptography.X509Certificates;

namespace Salary
{
    public class FormalFactorsDisplay_Result
    {
        public long? Row { get; set; }
        public int Id { get; set; }
        public int fkHeaderID { get; set; }
        public double taxCoef { get; set; }
        public double AvarezCoef { get; set; }
        public string FormalName { get; set; }
        public int Count { get; set; }
        /// <summary>
        /// Phi and both totals are int here while the line type stores Phi as long, so a value
        /// above int.MaxValue cannot be held in this row.
        /// </summary>
        public int Phi { get; set; }
        public int Discount { get; set; }
        public int? Total { get; set; }
        public int? TotalBeforeTax { get; set; }
        public double? Tax { get; set; }
        public double? TotalAfterTax { get; set; }
    }
}
