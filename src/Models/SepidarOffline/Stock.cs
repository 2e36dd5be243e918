namespace Salary.Models.SepidarOffline
{
    /// <summary>
    /// Stock row of Sepidar (INV.Stock). Code is an int, as on SepidarOnline.tStock.
    /// </summary>
    public class Stock
    {
        public int StockID { get; set; }
        public int Code { get; set; }
        public string Title { get; set; }
        public bool IsActive { get; set; }
    }
}
