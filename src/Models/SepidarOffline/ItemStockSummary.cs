namespace Salary.Models.SepidarOffline
{
    using System;

    /// <summary>
    /// Stock summary row of Sepidar (INV.ItemStockSummary), copied to
    /// SepidarOnline.tItemStockSummary. SaleQuantity is nullable there, and here too.
    /// </summary>
    public class ItemStockSummary
    {
        public int ItemStockSummaryID { get; set; }
        public int StockRef { get; set; }
        public int ItemRef { get; set; }
        public decimal InputQuantity { get; set; }
        public decimal OutputQuantity { get; set; }
        public Nullable<decimal> SaleQuantity { get; set; }
        public int FiscalYearRef { get; set; }
    }
}
