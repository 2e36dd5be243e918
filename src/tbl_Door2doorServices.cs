/*
 * Describes one door-to-door service by description and tracking URL, and collects the Transfers
 * and TransfersPost records that use it.
 */
namespace Salary
{
    using System.Collections.Generic;
    
    public partial class tbl_Door2doorServices
    {
        public tbl_Door2doorServices()
        {
            // Both collections start as empty sets, so a new service can take transfers without
            // null checks.
            this.TransfersPost = new HashSet<TransfersPost>();
            this.Transfers = new HashSet<Transfers>();
        }
    
        public int pkId { get; set; }
        public string Description { get; set; }
        public string TrackingUrl { get; set; }
    
        public virtual ICollection<TransfersPost> TransfersPost { get; set; }
        public virtual ICollection<Transfers> Transfers { get; set; }
    }
}
