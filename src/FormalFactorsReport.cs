/*
 * Shapes one invoice line for reporting, like the display row but with long amounts, VAT fields,
 * tax identifiers and a measurement unit key.
 */
using Salary.Properties;
using System.ComponentModel.DataAnnotations;
using System.Security.Cryptography.X509Certificates;

namespace Salary
{
    public class FormalFactorsReport
    {
        public int Id { get; set; }
        public int fkHeaderID { get; set; }
        public double taxCoef { get; set; }
        public double AvarezCoef { get; set; }
        public string FormalName { get; set; }
        public int Count { get; set; }
        public long Phi { get; set; }
        public int Discount { get; set; }
        /// <summary>
        /// Total and TotalBeforeTax are nullable longs to match the long Phi, while the tax and
        /// after-tax figures are nullable doubles.
        /// </summary>
        public long? Total { get; set; }
        public long? TotalBeforeTax { get; set; }
        public double? Tax { get; set; }
        public double? TotalAfterTax { get; set; }
        public double? VAT_Tax { get; set; }
        public double? VAT_Toll { get; set; }
        public string TaxSSTID { get; set; }
        public string TaxSST { get; set; }
        public int fkMeasurementUnitId { get; set; }

    }
}
