/*
 * Entity classes for items, stocks, per-stock item summaries, fiscal years and an item view, each
 * mapped by a DbSet in SepidarOnlineEntities. The virtual navigation members let Entity Framework
 * create lazy-loading proxies.
 */
using System;
using System.Collections.Generic;

namespace Salary.Models.SepidarOnline
{

    public class tFiscalYear
    {
        public int FiscalYearId { get; set; }
        public System.DateTime StartDate { get; set; }
        public System.DateTime EndDate { get; set; }
    }

    public class tItem
    {
        /// <summary>
        /// The collections start as empty HashSets, so a newly built item can have related rows
        /// added straight away without null checks.
        /// </summary>
        public tItem()
        {
            this.tItemStockSummary = new HashSet<tItemStockSummary>();
            this.tItem1 = new HashSet<tItem>();
            this.tItem2 = new HashSet<tItem>();
        }

        public int ItemID { get; set; }
        public string Code { get; set; }
        public string Title { get; set; }
        public bool IsActive { get; set; }
        public decimal MinInStock { get; set; }
        public decimal MaxInStock { get; set; }
        public bool ShowInList { get; set; }
        public string TitleConverted { get; set; }

        public virtual ICollection<tItemStockSummary> tItemStockSummary { get; set; }
        /// <summary>
        /// tItem1 and tItem2 are two separate self-referencing collections of tItem.
        /// </summary>
        public virtual ICollection<tItem> tItem1 { get; set; }
        public virtual ICollection<tItem> tItem2 { get; set; }
    }

    /// <summary>
    /// Each row ties one item (ItemRef, tItem) to one stock (StockRef, tStock) for a FiscalYearRef.
    /// Input and output quantities are required, but Quantity and SaleQuantity may be null.
    /// </summary>
    public class tItemStockSummary
    {
        public int ItemStockSummaryID { get; set; }
        public int StockRef { get; set; }
        public int ItemRef { get; set; }
        public decimal InputQuantity { get; set; }
        public decimal OutputQuantity { get; set; }
        public Nullable<decimal> Quantity { get; set; }
        public Nullable<decimal> SaleQuantity { get; set; }
        public int FiscalYearRef { get; set; }

        public virtual tItem tItem { get; set; }
        public virtual tStock tStock { get; set; }
    }

    public class tStock
    {
        /// <summary>
        /// As with tItem, the child collection is created empty so it is never null on a new
        /// instance.
        /// </summary>
        public tStock()
        {
            this.tItemStockSummary = new HashSet<tItemStockSummary>();
        }

        public int StockID { get; set; }
        public int Code { get; set; }
        public string Title { get; set; }
        public bool IsActive { get; set; }

        public virtual ICollection<tItemStockSummary> tItemStockSummary { get; set; }
    }

    /// <summary>
    /// Has the same columns as tItem except TitleConverted, and no navigation members.
    /// </summary>
    public class vItem
    {
        public int ItemID { get; set; }
        public string Code { get; set; }
        public string Title { get; set; }
        public bool IsActive { get; set; }
        public decimal MinInStock { get; set; }
        public decimal MaxInStock { get; set; }
        public bool ShowInList { get; set; }
    }
}
