/*
 * Logs one card read for a person at a date and time, with an acceptance flag and an optional
 * adding type and adder.
 */
namespace Salary
{
    using System;
    
    public partial class tbl_cardsReads
    {
        public long pkId { get; set; }
        public int fkPersonId { get; set; }
        public System.DateTime datetime { get; set; }
        public Nullable<int> fkAddingType { get; set; }
        public Nullable<int> fkAdder { get; set; }
        public bool IsAccepted { get; set; }
        public byte[] RowVersion { get; set; }
    
        public virtual tbl_Persons tbl_Persons { get; set; }
        /// <summary>
        /// This is a second link to tbl_Persons, since the record carries two person ids,
        /// fkPersonId and the optional fkAdder.
        /// </summary>
        public virtual tbl_Persons tbl_Persons1 { get; set; }
    }
}
