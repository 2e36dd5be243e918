/*
 * Names a transfer method. Both Transfers and TransfersPost rows refer to it, and both collections
 * start empty.
 */
namespace Salary
{
    using System.Collections.Generic;
    
    public partial class TransfersMothods
    {
        public TransfersMothods()
        {
            this.Transfers = new HashSet<Transfers>();
            this.TransfersPost = new HashSet<TransfersPost>();
        }
    
        public int pkId { get; set; }
        public string Description { get; set; }
    
        public virtual ICollection<Transfers> Transfers { get; set; }
        public virtual ICollection<TransfersPost> TransfersPost { get; set; }
    }
}
