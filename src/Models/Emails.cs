/*
 * Emails ties a record to a letter through LetterId and holds its recipients as EmailTo rows. Each
 * EmailTo points back through EmailId and its Emails navigation property, so one Emails record has
 * many recipient addresses.
 */
using System.Collections.Generic;

namespace Salary.Models
{
    public class Emails
    {
        public Emails()
        {
            // Starting empty keeps EmailTo non-null on a new record.
            EmailTo = new HashSet<EmailTo>();
        }

        public int Id { get; set; }
        public int LetterId { get; set; }

        public virtual ICollection<EmailTo> EmailTo { get; set; }
        public virtual SentLetters SentLetters { get; set; }

    }
    public class EmailTo
    {
        public int Id { get; set; }
        public int EmailId { get; set; }
        public string To { get; set; }

        public virtual Emails Emails { get; set; }
    }
}
