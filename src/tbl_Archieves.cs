/*
 * Logs one receipt in the archive for a customer, with its entrance date and an exit-from-archive
 * flag.
 */
namespace Salary
{
    using System;
    
    public class tbl_Archieves
    {
        public int ID { get; set; }
        public int ReceiptNo { get; set; }
        public int fkCustomerID { get; set; }
        public System.DateTime EntranceDate { get; set; }
        public bool ExitFromArchive { get; set; }
    
        public virtual customers customers { get; set; }
    }
}
