/*
 * Flat view of one sent SMS joined with the company name and the type description, with no
 * navigation links.
 */
namespace Salary
{
    using System;
    
    public class SMSView
    {
        public long ResponseId { get; set; }
        public string CampanyName { get; set; }
        public System.DateTime SendDate { get; set; }
        public string Phone { get; set; }
        public string Description { get; set; }
        public string Body { get; set; }
        public int customerID { get; set; }
        /// <summary>
        /// Nullable, so it has three states: true, false and null.
        /// </summary>
        public Nullable<bool> IsSent { get; set; }
    }
}
