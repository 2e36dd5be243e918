/*
 * Describes one agreement under a principal: row text, company name and address, tax id, price, an
 * insurance price coefficient and an active flag. It also gathers the sub-insurance entries and
 * insurance files tied to it.
 */
namespace Salary
{
    using System.Collections.Generic;
    
    public class tAgreements
    {
        public tAgreements()
        {
            // Both collections start empty rather than null.
            this.tSubInsurance = new HashSet<tSubInsurance>();
            this.tInsuranceFiles = new HashSet<tInsuranceFiles>();
        }
    
        public int Id { get; set; }
        /// <summary>
        /// The required principal id pairs with the tPrincipals navigation.
        /// </summary>
        public int PrincipalId { get; set; }
        public string AgreementRow { get; set; }
        public string CompanyName { get; set; }
        public string CompanyAddress { get; set; }
        public bool IsActive { get; set; }
        public string Desctiption { get; set; }
        public int CompanyId { get; set; }
        /// <summary>
        /// AgreementPrice is a whole-number long, while the coefficient next to it is a double; no
        /// product of the two is computed here.
        /// </summary>
        public long AgreementPrice { get; set; }
        public double AgreementCoefOfPriceForInsurancePayment { get; set; }
        public string TaxId { get; set; }
        public byte[] RowVersion { get; set; }
    
        public virtual tPrincipals tPrincipals { get; set; }
        public virtual ICollection<tSubInsurance> tSubInsurance { get; set; }
        public virtual ICollection<tInsuranceFiles> tInsuranceFiles { get; set; }
    }
}
