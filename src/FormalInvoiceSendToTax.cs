/*
 * Records one sending of a formal invoice header to tax: the header and type ids, the reference
 * number, tax id and UID stored for it, and an IsInqueried flag.
 */
namespace Salary
{
    public partial class FormalInvoiceSendToTax
    {
        public int Id { get; set; }
        public int fkHeaderId { get; set; }
        public int fkTypeId { get; set; }
        public string RefrenceNumber { get; set; }
        public string TaxId { get; set; }
        public string UID { get; set; }
        public bool IsInqueried { get; set; }
    
        public virtual FormalFactorHeaders FormalFactorHeaders { get; set; }
    }
}
