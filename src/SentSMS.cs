/*
 * Records one SMS sent to a customer: type, body, phone, send date, response id and a nullable
 * sent flag.
 */
namespace Salary
{
    using System;
    
    public class SentSMS
    {
        public int Id { get; set; }
        public int fkMessageTypeID { get; set; }
        public long ResponseId { get; set; }
        public string Body { get; set; }
        public string Phone { get; set; }
        /// <summary>
        /// The customer id is a required int here, unlike the nullable fkCustomerId in Payments.
        /// </summary>
        public int fkCustomerID { get; set; }
        public System.DateTime SendDate { get; set; }
        /// <summary>
        /// Nullable, so the sent status has three states: true, false and null.
        /// </summary>
        public Nullable<bool> IsSent { get; set; }
    
        public virtual customers customers { get; set; }
        public virtual SMSTypes SMSTypes { get; set; }
    }
}
