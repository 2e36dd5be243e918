/*
 * Names a kind of SMS by id and description and gathers the sent and custom messages of that kind.
 */
namespace Salary
{
    using System.Collections.Generic;
    
    public class SMSTypes
    {
        public SMSTypes()
        {
            // Both collections start empty, never null.
            this.SentSMS = new HashSet<SentSMS>();
            this.tbl_CustomSMSs = new HashSet<tbl_CustomSMSs>();
        }
    
        public int Id { get; set; }
        public string Description { get; set; }
    
        public virtual ICollection<SentSMS> SentSMS { get; set; }
        public virtual ICollection<tbl_CustomSMSs> tbl_CustomSMSs { get; set; }
    }
}
