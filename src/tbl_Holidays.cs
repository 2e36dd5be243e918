/*
 * Records one holiday date and explanation for the company given by CompanyId, a plain number with
 * no navigation property.
 */
namespace Salary
{
    using System;
    
    public partial class tbl_Holidays
    {
        public int pkId { get; set; }
        public System.DateTime Date { get; set; }
        public string Explain { get; set; }
        public int CompanyId { get; set; }
        public byte[] RowVersion { get; set; }
    }
}
