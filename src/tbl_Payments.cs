/*
 * Records one payment to a person as a long amount with a date and explanation, linked through
 * fkPersionId to tbl_Persons.
 */
namespace Salary
{
    using System;
    
    public partial class tbl_Payments
    {
        public int pkId { get; set; }
        public int fkPersionId { get; set; }
        public long amount { get; set; }
        public System.DateTime date { get; set; }
        public string Explain { get; set; }
        public byte[] RowVersion { get; set; }
    
        public virtual tbl_Persons tbl_Persons { get; set; }
    }
}
