/*
 * File attached to a report, with a description and file name, tied to its tReport through
 * fkReportId.
 */
namespace Salary.Models
{
    public class tReportAttachment
    {
        public int Id { get; set; }
        public int fkReportId { get; set; }
        public string Description { get; set; }
        public string FileName { get; set; }
        public byte[] RowVersion { get; set; }
    
        public virtual tReport tReport { get; set; }
    }
    
}
