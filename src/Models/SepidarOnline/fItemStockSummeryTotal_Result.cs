/*
 * The row shape returned by the fItemStockSummeryTotal store function. Every column is nullable,
 * even ItemId, so callers must check each value before using it.
 */
using System;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Core.Objects;

namespace Salary.Models.SepidarOnline
{
    public class fItemStockSummeryTotal_Result
    {
        public Nullable<int> ItemId { get; set; }
        public string ItemCode { get; set; }
        public string Title { get; set; }
        public Nullable<decimal> MinInStock { get; set; }
        public Nullable<decimal> MaxInStock { get; set; }
        /// <summary>
        /// The quantities are decimal while QuantityState and SubPartsCount are nullable integers.
        /// </summary>
        public Nullable<decimal> TotalQuantity { get; set; }
        public Nullable<decimal> TotalSaleQuantity { get; set; }
        public Nullable<decimal> InConstructionQuantity { get; set; }
        public Nullable<decimal> AvailabelQuantity { get; set; }
        public Nullable<decimal> NetQuantity { get; set; }
        public Nullable<int> QuantityState { get; set; }
        public Nullable<int> SubPartsCount { get; set; }
    }
}
