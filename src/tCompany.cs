/*
 * Holds one company's identity, contact, insurance, e-mail, signing and tax settings. It is the
 * parent of the company's users, customers, goods, serials, categories, queries, document types
 * and SMS templates.
 */
namespace Salary
{
    using System.Collections.Generic;
    
    public partial class tCompany
    {
        public tCompany()
        {
            // Every child collection starts as an empty set, so a new company can take children
            // without null checks.
            this.Users = new HashSet<Users>();
            this.customers = new HashSet<customers>();
            this.ChequeBooks = new HashSet<ChequeBooks>();
            this.Component = new HashSet<Component>();
            this.FormalBuyGoods = new HashSet<FormalBuyGoods>();
            this.FormalGoods = new HashSet<FormalGoods>();
            this.GeneratedSerials = new HashSet<GeneratedSerials>();
            this.ProductsCategories = new HashSet<ProductsCategories>();
            this.Queries = new HashSet<Queries>();
            this.TypeMainCategory = new HashSet<TypeMainCategory>();
            this.DocumentsTypes = new HashSet<DocumentsTypes>();
            this.tMelliPayamak = new HashSet<tMelliPayamak>();
        }
    
        public int Id { get; set; }
        public string CompanyName { get; set; }
        public string NationalNo { get; set; }
        public string EconomicalNo { get; set; }
        public string PostalCode { get; set; }
        public string FormalName { get; set; }
        public string ShortName { get; set; }
        public string Address { get; set; }
        public string Phone { get; set; }
        /// <summary>
        /// SMTP_User and SMTP_Pass are the mail server login used with EmailFromAddress and
        /// EmailFromName as the sender.
        /// </summary>
        public string SMTP_User { get; set; }
        public string SMTP_Pass { get; set; }
        public string EmailFromAddress { get; set; }
        public string EmailFromName { get; set; }
        public string Insurance_Address { get; set; }
        public string Insurance_No { get; set; }
        /// <summary>
        /// Certificate holds raw bytes, and CertificatePassword belongs with it. PrivateKeyBase64
        /// and CertificateBase64 hold the same kinds of material as Base64 text.
        /// </summary>
        public byte[] Certificate { get; set; }
        public string CertificatePassword { get; set; }
        /// <summary>
        /// StampSVG and InvoiceSignSVG hold SVG markup as strings.
        /// </summary>
        public string StampSVG { get; set; }
        public string InvoiceSignSVG { get; set; }
        public string TaxMemoryId { get; set; }
        public string PrivateKeyBase64 { get; set; }
        public string CertificateBase64 { get; set; }
        public string Website { get; set; }
        public string TrasferAddress { get; set; }
        public string TrasferAddressPost { get; set; }
    
        public virtual ICollection<Users> Users { get; set; }
        public virtual ICollection<customers> customers { get; set; }
        public virtual ICollection<ChequeBooks> ChequeBooks { get; set; }
        public virtual ICollection<Component> Component { get; set; }
        public virtual ICollection<FormalBuyGoods> FormalBuyGoods { get; set; }
        public virtual ICollection<FormalGoods> FormalGoods { get; set; }
        public virtual ICollection<GeneratedSerials> GeneratedSerials { get; set; }
        public virtual ICollection<ProductsCategories> ProductsCategories { get; set; }
        public virtual ICollection<Queries> Queries { get; set; }
        public virtual ICollection<TypeMainCategory> TypeMainCategory { get; set; }
        public virtual ICollection<DocumentsTypes> DocumentsTypes { get; set; }
        /// <summary>
        /// The password dialog loads these rows for the logged-in company, filtered on CompanyId.
        /// </summary>
        public virtual ICollection<tMelliPayamak> tMelliPayamak { get; set; }
    }
}
