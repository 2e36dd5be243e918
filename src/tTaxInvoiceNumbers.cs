/*
 * Maps a tax identifier to an internal invoice number for one formal factor header and type.
 */
namespace Salary
{
    public partial class tTaxInvoiceNumbers
    {
        public string TaxId { get; set; }
        public string InternalInvoiceNumber { get; set; }
        public int fkTypeId { get; set; }
        public int fkHeaderId { get; set; }
    
        public virtual FormalFactorHeaders FormalFactorHeaders { get; set; }
    }
}
