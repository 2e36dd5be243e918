/*
 * Result row for one invoice header: its date, the buyer's economic code and legal-person flag,
 * and its amounts.
 */
namespace Salary
{
    using System;
    
    public partial class FormalInvoiceTotalForTax_Result
    {
        public int fkHeaderID { get; set; }
        public System.DateTime Date { get; set; }
        public string BuyerEconomicCode { get; set; }
        public bool formal_IsLegalPerson { get; set; }
        /// <summary>
        /// Total, Discount, BeforeTaxTotal, Tax and TotalAfterTax are all nullable and may arrive
        /// as null; Tax is a double while the totals are long.
        /// </summary>
        public Nullable<long> Total { get; set; }
        public Nullable<int> Discount { get; set; }
        public Nullable<long> BeforeTaxTotal { get; set; }
        public Nullable<double> Tax { get; set; }
        public Nullable<long> TotalAfterTax { get; set; }
    }
}
