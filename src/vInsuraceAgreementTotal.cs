/*
 * Agreement totals per company with description, row and active flag; it holds data only.
 */
namespace Salary
{
    using System;
    
    public partial class vInsuraceAgreementTotal
    {
        public int AgreementId { get; set; }
        public long PaidInsurace { get; set; }
        public int CompanyId { get; set; }
        public string Desctiption { get; set; }
        public string AgreementRow { get; set; }
        public bool IsActive { get; set; }
        public long AgreementPrice { get; set; }
        /// <summary>
        /// ResidualInsurace and AgreementInsurace may be null, while PaidInsurace and
        /// AgreementPrice are required longs.
        /// </summary>
        public Nullable<long> ResidualInsurace { get; set; }
        public Nullable<double> AgreementInsurace { get; set; }
        public double AgreementCoefOfPriceForInsurancePayment { get; set; }
    }
}
