/*
 * Records one dash mission for a person, with its type, date, start and end times and distance,
 * and links to a work-type row and a person.
 */
namespace Salary
{
    using System;
    
    public partial class tbl_DashMission
    {
        public long pkID { get; set; }
        public int fkPersonID { get; set; }
        public int Type { get; set; }
        public System.DateTime Date { get; set; }
        /// <summary>
        /// STime and ETime hold times of day apart from Date.
        /// </summary>
        public System.TimeSpan STime { get; set; }
        public System.TimeSpan ETime { get; set; }
        public int Distance { get; set; }
        public byte[] RowVersion { get; set; }
    
        public virtual tbl_WorkTypes tbl_WorkTypes { get; set; }
        public virtual tbl_Persons tbl_Persons { get; set; }
    }
}
