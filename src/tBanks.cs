/*
 * Holds a bank's id and name with a row version and the tBankAccounts that belong to it.
 */
namespace Salary
{
    using System.Collections.Generic;
    
    public class tBanks
    {
        public tBanks()
        {
            // Starts empty, never null.
            this.tBankAccounts = new HashSet<tBankAccounts>();
        }
    
        public int Id { get; set; }
        public string BankName { get; set; }
        public byte[] RowVersion { get; set; }
    
        public virtual ICollection<tBankAccounts> tBankAccounts { get; set; }
    }
}
