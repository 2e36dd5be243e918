/*
 * Names a kind of work and lists the presences, dash missions and missions that reference it.
 */
namespace Salary
{
    using System.Collections.Generic;
    
    public partial class tbl_WorkTypes
    {
        public tbl_WorkTypes()
        {
            this.tbl_Presences = new HashSet<tbl_Presences>();
            this.tbl_DashMission = new HashSet<tbl_DashMission>();
            this.Tbl_missions = new HashSet<Tbl_missions>();
            this.Tbl_missions1 = new HashSet<Tbl_missions>();
        }
    
        public int pkID { get; set; }
        public string Description { get; set; }
        public byte[] RowVersion { get; set; }
    
        public virtual ICollection<tbl_Presences> tbl_Presences { get; set; }
        public virtual ICollection<tbl_DashMission> tbl_DashMission { get; set; }
        /// <summary>
        /// Tbl_missions and Tbl_missions1 are two separate collections of the same entity, one for
        /// each reference a mission holds to a work type.
        /// </summary>
        public virtual ICollection<Tbl_missions> Tbl_missions { get; set; }
        public virtual ICollection<Tbl_missions> Tbl_missions1 { get; set; }
    }
}
