/*
 * Describes one insurance type by Id and description, and holds the worker types that use it.
 */
namespace Salary
{
    using System.Collections.Generic;
    
    public partial class tbl_InsuranceType
    {
        public tbl_InsuranceType()
        {
            // The set starts empty rather than null, so worker types can be added straight away.
            this.tbl_WorkerType = new HashSet<tbl_WorkerType>();
        }
    
        public int Id { get; set; }
        public string Decpription { get; set; }
        public byte[] RowVersion { get; set; }
    
        public virtual ICollection<tbl_WorkerType> tbl_WorkerType { get; set; }
    }
}
