/*
 * Entity of one attendance record: a person's entrance and exit times on a date under a work type.
 * The sub-missions and mission costs attached to it start as empty sets.
 */
namespace Salary
{
    using System;
    using System.Collections.Generic;
    
    public partial class tbl_Presences
    {
        public tbl_Presences()
        {
            this.tSubMissions = new HashSet<tSubMissions>();
            this.tbl_MissionCost = new HashSet<tbl_MissionCost>();
        }
    
        public int pkID { get; set; }
        public int fkPerson { get; set; }
        public int fkWorkType { get; set; }
        public System.DateTime Date { get; set; }
        /// <summary>
        /// The times are TimeSpans held apart from Date, so a record carries a time of day and a
        /// calendar day in separate columns.
        /// </summary>
        public System.TimeSpan EntranceTime { get; set; }
        public System.TimeSpan ExitTime { get; set; }
        public byte[] RowVersion { get; set; }
    
        public virtual tbl_Persons tbl_Persons { get; set; }
        public virtual tbl_WorkTypes tbl_WorkTypes { get; set; }
        public virtual ICollection<tSubMissions> tSubMissions { get; set; }
        public virtual ICollection<tbl_MissionCost> tbl_MissionCost { get; set; }
    }
}
