/*
 * Carries a long total for one agreement id, which may be null, and one company id.
 */
using System.Security.Cryptography.X509Certificates;

namespace Salary
{
    public class FormalFactorTotalAgreement
    {
        public long Total { get; set; }
        public int? AgreementId { get; set; }
        public int MasterComanyId { get; set; }
    }
}
