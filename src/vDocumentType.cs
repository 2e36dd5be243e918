/*
 * Document type per company; Count is nullable, so null and zero are distinct.
 */
namespace Salary
{
    using System;
    
    public partial class vDocumentType
    {
        public int CompanyId { get; set; }
        public string Description { get; set; }
        public int fkTypeId { get; set; }
        public Nullable<int> Count { get; set; }
    }
}
