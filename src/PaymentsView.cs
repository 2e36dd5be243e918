/*
 * Flat payment row that combines the payment fields with company and customer details; it has no
 * navigation links and no id of its own.
 */
namespace Salary
{
    using System;
    
    public class PaymentsView
    {
        /// <summary>
        /// The company name entered with the payment is kept apart from DatabaseCompanyName below,
        /// so the two values can differ.
        /// </summary>
        public string EnteredCompanyName { get; set; }
        public string Name { get; set; }
        public long Amount { get; set; }
        public System.DateTime Date { get; set; }
        public string RefID { get; set; }
        public Nullable<long> SalesOrderID { get; set; }
        public Nullable<long> SalesRefId { get; set; }
        public string Commnet { get; set; }
        public string CardNumber { get; set; }
        public Nullable<long> TransId { get; set; }
        public string DatabaseCompanyName { get; set; }
        public int CustomerNo { get; set; }
        public int MasterComanyId { get; set; }
    }
}
