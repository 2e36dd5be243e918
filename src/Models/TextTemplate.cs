/*
 * Text template entity with title, company and IsDeleted flag. FileId is a required int paired
 * with the tFiles navigation for the template's file, and SentLetters lists the letters that use
 * the template.
 */
namespace Salary.Models
{
    using System.Collections.Generic;
    
    public class TextTemplate
    {
        public TextTemplate()
        {
            this.SentLetters = new HashSet<SentLetters>();
        }
    
        public int TextTemplateId { get; set; }
        public string Title { get; set; }
        public int Company { get; set; }
        public bool IsDeleted { get; set; }
        public int FileId { get; set; }
        public byte[] RowVersion { get; set; }
    
        public virtual ICollection<SentLetters> SentLetters { get; set; }
        public virtual tFiles tFiles { get; set; }
    }
}
