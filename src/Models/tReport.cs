/*
 * A report entry on a letter: text written by a user at a given date, tied to the letter through
 * fkLetterId and the SentLetters navigation. It owns any number of tReportAttachment rows, and
 * that collection is empty for a new instance.
 */
namespace Salary.Models
{
    using System;
    using System.Collections.Generic;
    
    public class tReport
    {
        public tReport()
        {
            this.tReportAttachment = new HashSet<tReportAttachment>();
        }
    
        public int Id { get; set; }
        public int fkUserId { get; set; }
        public string Text { get; set; }
        public int fkLetterId { get; set; }
        public System.DateTime Date { get; set; }
        public byte[] RowVersion { get; set; }
    
        public virtual ICollection<tReportAttachment> tReportAttachment { get; set; }
        public virtual SentLetters SentLetters { get; set; }
    }
}
