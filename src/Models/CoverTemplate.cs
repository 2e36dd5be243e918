/*
 * Describes a cover template: a title, a company number, header and footer images, two flags, a
 * file reference and a row version. It is linked to one tFiles record and to many SentLetters
 * records.
 */
using System.Collections.Generic;

namespace Salary.Models
{
    public class CoverTemplate
    {
        public CoverTemplate()
        {
            // The empty set means a new template's SentLetters is never null before anything is
            // added.
            SentLetters = new HashSet<SentLetters>();
        }

        public int TemplateId { get; set; }
        public string Title { get; set; }
        public int Company { get; set; }
        public string HeaderImage { get; set; }
        public string FooterImage { get; set; }
        public bool AllowPrintOnSarbarg { get; set; }
        public bool IsDeleted { get; set; }
        public int FileId { get; set; }
        public byte[] RowVersion { get; set; }

        public virtual tFiles tFiles { get; set; }
        public virtual ICollection<SentLetters> SentLetters { get; set; }
    }
}
