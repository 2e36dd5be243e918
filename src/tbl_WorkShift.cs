/*
 * Defines a company work shift with weekday and weekend entry and exit times, and lists the
 * persons assigned to it.
 */
namespace Salary
{
    using System;
    using System.Collections.Generic;
    
    public partial class tbl_WorkShift
    {
        public tbl_WorkShift()
        {
            this.tbl_Persons = new HashSet<tbl_Persons>();
        }
    
        public int pkID { get; set; }
        public string ShiftName { get; set; }
        /// <summary>
        /// TimeSpan values hold times of day for weekdays. The two Weekend properties below hold
        /// the weekend times.
        /// </summary>
        public System.TimeSpan EntranceTime { get; set; }
        public System.TimeSpan ExitTime { get; set; }
        public System.TimeSpan EntranceTimeWeekend { get; set; }
        public System.TimeSpan ExitTimeWeekend { get; set; }
        public Nullable<bool> KarSaati { get; set; }
        public int CompanyId { get; set; }
        /// <summary>
        /// IsActive is kept on the row rather than deleting it, so persons can still reference an
        /// inactive shift.
        /// </summary>
        public bool IsActive { get; set; }
        public byte[] RowVersion { get; set; }
    
        public virtual ICollection<tbl_Persons> tbl_Persons { get; set; }
    }
}
