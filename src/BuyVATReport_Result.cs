/*
 * One row of a VAT report. It holds a customer's number and formal identity and address, with the
 * state and city TTMS codes, the invoice amounts, the count of invoices, a goods description and
 * the VAT contact numbers.
 */
namespace Salary
{
    using System;
    
    public partial class BuyVATReport_Result
    {
        public int customerId { get; set; }
        public int CustomerNo { get; set; }
        public string formal_Name { get; set; }
        public string formal_Phone { get; set; }
        public string formal_EconomicalCode { get; set; }
        public string formal_NationalCode { get; set; }
        public string formal_Address { get; set; }
        public string formal_PostCode { get; set; }
        public bool formal_IsLegalPerson { get; set; }
        public string formal_PhoneCode { get; set; }
        public string formal_CityName { get; set; }
        public string formal_StateName { get; set; }
        /// <summary>
        /// Both TTMS codes are nullable, so a state or a city may have none.
        /// </summary>
        public Nullable<int> formal_state_TTMS_code { get; set; }
        public Nullable<int> formal_city_TTMS_code { get; set; }
        /// <summary>
        /// Every amount and the invoice count are nullable, so a row can carry no value. Readers
        /// must handle null apart from 0.
        /// </summary>
        public Nullable<long> Total { get; set; }
        public Nullable<long> Discount { get; set; }
        public Nullable<long> BeforeTaxTotal { get; set; }
        public Nullable<long> Tax { get; set; }
        public Nullable<long> Charges { get; set; }
        public Nullable<long> TotalAfterTax { get; set; }
        public Nullable<int> NoOfInvoices { get; set; }
        public string GoodDescription { get; set; }
        public string VAT_PhoneNumber { get; set; }
        public string VAT_telegarmId { get; set; }
        public string VAT_WhatsappNumber { get; set; }
    }
}
