/*
 * Entity classes for countries, customers and customer payment-history entries, holding scalar
 * columns plus navigation references that link them. Each constructor fills its collection
 * properties with empty HashSets, so a freshly built object accepts additions at once without a
 * null check. Relations run both ways: a customers object has a Countries reference and each
 * Countries holds a customers collection. Nothing here keeps the two sides in step, so code that
 * links one side must set the other itself if it needs both.
 */
using System;
using System.Collections.Generic;
namespace Salary
{
    public class Countries
    {
        public Countries()
        {
            this.Addresses = new System.Collections.Generic.HashSet<Addresses>();
            // customers declares no Equals or GetHashCode override, so this set compares by
            // reference: adding one customers instance twice keeps a single entry, while two
            // distinct instances with the same customerID both stay.
            this.customers = new System.Collections.Generic.HashSet<customers>();
            this.Ostan = new System.Collections.Generic.HashSet<Ostan>();
        }

        public int CountryID { get; set; }
        public string CountryNamePersian { get; set; }
        public string CountryNameEnglish { get; set; }
        /// <summary>
        /// RowVersion has no initializer, so it is null on a new object; nothing in these classes
        /// sets or reads it.
        /// </summary>
        public byte[] RowVersion { get; set; }

        /// <summary>
        /// The navigation properties are virtual, so a derived type can override them; their public
        /// setters also let callers replace or null out the sets the constructor created.
        /// </summary>
        public virtual ICollection<Addresses> Addresses { get; set; }
        public virtual ICollection<customers> customers { get; set; }
        public virtual ICollection<Ostan> Ostan { get; set; }
    }
    public class customers
    {
        /// <summary>
        /// Twelve collection properties are set to empty HashSets here, while single references
        /// such as Countries, Addresses1 and tCompany stay null until assigned.
        /// </summary>
        public customers()
        {
            this.AccountNumbers = new System.Collections.Generic.HashSet<AccountNumbers>();
            this.Addresses = new System.Collections.Generic.HashSet<Addresses>();
            this.Cheques = new System.Collections.Generic.HashSet<Cheques>();
            this.FormalBuyInvoiceHeader = new System.Collections.Generic.HashSet<FormalBuyInvoiceHeader>();
            this.InkUseAndSell = new System.Collections.Generic.HashSet<InkUseAndSell>();
            this.Payments = new System.Collections.Generic.HashSet<Payments>();
            this.SentSMS = new System.Collections.Generic.HashSet<SentSMS>();
            this.tbl_Archieves = new System.Collections.Generic.HashSet<tbl_Archieves>();
            this.tbl_ServiceHeader = new System.Collections.Generic.HashSet<tbl_ServiceHeader>();
            this.Transfers = new System.Collections.Generic.HashSet<Transfers>();
            this.WarrantyCards = new System.Collections.Generic.HashSet<WarrantyCards>();
            this.FormalFactorHeaders = new System.Collections.Generic.HashSet<FormalFactorHeaders>();
        }

        public int customerID { get; set; }
        public string CampanyName { get; set; }
        public string Manager { get; set; }
        public string Phone { get; set; }
        /// <summary>
        /// Plain int fields such as CustomerNo, fkCustomerTypeID, fkCustomerStatusID,
        /// fkCustomersPaymentHistory and MasterComanyId start at 0 on a new object, so an unset
        /// value cannot be told apart from an explicit 0.
        /// </summary>
        public int CustomerNo { get; set; }
        public int fkCustomerTypeID { get; set; }
        public int fkCustomerStatusID { get; set; }
        public string ManagerPhone { get; set; }
        public string WebSite { get; set; }
        public string Email { get; set; }
        public string Fax { get; set; }
        /// <summary>
        /// DefaultAddressIndex and formal_Country, formal_State and formal_City are
        /// Nullable&lt;int&gt;, so unlike the plain int fields they can be absent (null) rather
        /// than 0.
        /// </summary>
        public Nullable<int> DefaultAddressIndex { get; set; }
        public string TransferSMSPhoneNo { get; set; }
        public string AccountingSMSPhoneNo { get; set; }
        public string TelegramID_Phone { get; set; }
        public string TelegramBotPassword { get; set; }
        public string Password { get; set; }
        public string formal_Name { get; set; }
        public bool formal_IsLegalPerson { get; set; }
        public string formal_EconomicalCode { get; set; }
        public string formal_PostCode { get; set; }
        public string formal_NationalCode { get; set; }
        public string formal_PhoneCode { get; set; }
        public string formal_Phone { get; set; }
        public Nullable<int> formal_Country { get; set; }
        public Nullable<int> formal_State { get; set; }
        public Nullable<int> formal_City { get; set; }
        public string formal_Address { get; set; }
        public string ChequeName { get; set; }
        public string ChequeNationalCode { get; set; }
        public string VAT_telegarmId { get; set; }
        public string VAT_PhoneNumber { get; set; }
        public int fkCustomersPaymentHistory { get; set; }
        public string VAT_WhatsappNumber { get; set; }
        public int MasterComanyId { get; set; }
        public byte[] RowVersion { get; set; }

        public virtual ICollection<AccountNumbers> AccountNumbers { get; set; }
        public virtual ICollection<Addresses> Addresses { get; set; }
        /// <summary>
        /// Addresses1 is a single Addresses reference held apart from the Addresses collection;
        /// assigning it does not add it to that collection.
        /// </summary>
        public virtual Addresses Addresses1 { get; set; }
        public virtual ICollection<Cheques> Cheques { get; set; }
        public virtual Countries Countries { get; set; }
        public virtual Ostan Ostan { get; set; }
        public virtual Shahrestan Shahrestan { get; set; }
        public virtual tbl_CustomerStatus tbl_CustomerStatus { get; set; }
        public virtual tbl_CustomerType tbl_CustomerType { get; set; }
        public virtual ICollection<FormalBuyInvoiceHeader> FormalBuyInvoiceHeader { get; set; }
        public virtual ICollection<InkUseAndSell> InkUseAndSell { get; set; }
        public virtual ICollection<Payments> Payments { get; set; }
        public virtual ICollection<SentSMS> SentSMS { get; set; }
        public virtual ICollection<tbl_Archieves> tbl_Archieves { get; set; }
        public virtual ICollection<tbl_ServiceHeader> tbl_ServiceHeader { get; set; }
        public virtual ICollection<Transfers> Transfers { get; set; }
        public virtual CustomersPaymentHistory CustomersPaymentHistory { get; set; }
        public virtual ICollection<WarrantyCards> WarrantyCards { get; set; }
        public virtual tCompany tCompany { get; set; }
        public virtual ICollection<FormalFactorHeaders> FormalFactorHeaders { get; set; }
    }

    public class CustomersPaymentHistory
    {
        /// <summary>
        /// Only the collection is initialized; pkId starts at 0 and Explain at null.
        /// </summary>
        public CustomersPaymentHistory()
        {
            this.customers = new System.Collections.Generic.HashSet<customers>();
        }

        public int pkId { get; set; }
        public string Explain { get; set; }

        public virtual ICollection<customers> customers { get; set; }
    }
}
