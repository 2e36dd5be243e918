/*
 * Records a file name stored for one agreement's insurance for a given year and month within a
 * company.
 */
namespace Salary
{
    public partial class tInsuranceFiles
    {
        public int Id { get; set; }
        public int Year { get; set; }
        public int Month { get; set; }
        public int AgreementId { get; set; }
        public int CompanyId { get; set; }
        public string FileName { get; set; }
        public byte[] RowVersion { get; set; }
    
        public virtual tAgreements tAgreements { get; set; }
    }
}
