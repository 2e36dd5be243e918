/*
 * Holds one loan record for the person given by fkPerson, with the values MeghdarVam, TedadAghsat,
 * SalAvvalinGhest and MahAvvalinGhest.
 */
namespace Salary
{
    using System;
    
    public partial class tbl_Loan
    {
        public int pkID { get; set; }
        public long MeghdarVam { get; set; }
        public int TedadAghsat { get; set; }
        /// <summary>
        /// This is nullable, so a loan may carry no Bahreh value at all.
        /// </summary>
        public Nullable<int> Bahreh { get; set; }
        public int SalAvvalinGhest { get; set; }
        public int MahAvvalinGhest { get; set; }
        public int fkPerson { get; set; }
        public byte[] RowVersion { get; set; }
    
        public virtual tbl_Persons tbl_Persons { get; set; }
    }
}
