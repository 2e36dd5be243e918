/*
 * Records a single payment with its amount, date, reference ids, card number and an optional link
 * to a customer.
 */
namespace Salary
{
    using System;
    
    public class Payments
    {
        public long Id { get; set; }
        public string CompanyName { get; set; }
        public string Name { get; set; }
        public long Amount { get; set; }
        public System.DateTime Date { get; set; }
        public string RefID { get; set; }
        /// <summary>
        /// Both sales ids are nullable, so a payment can carry either, both or neither of them.
        /// </summary>
        public Nullable<long> SalesOrderID { get; set; }
        public Nullable<long> SalesRefId { get; set; }
        public string Commnet { get; set; }
        public string CardNumber { get; set; }
        public Nullable<long> TransId { get; set; }
        /// <summary>
        /// Nullable, so a payment need not belong to any customer.
        /// </summary>
        public Nullable<int> fkCustomerId { get; set; }
    
        public virtual customers customers { get; set; }
    }
    
}
