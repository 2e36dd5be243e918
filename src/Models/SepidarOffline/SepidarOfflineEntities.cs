using System;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Core.Objects;
using System.Linq;

namespace Salary.Models.SepidarOffline
{
    /// <summary>
    /// Database-first context for the Sepidar accounting database, which stock sync reads from.
    /// The model and connection come from the "SepidarOfflineEntities" connection string.
    /// </summary>
    public class SepidarOfflineEntities : DbContext
    {
        public SepidarOfflineEntities()
            : base("name=SepidarOfflineEntities")
        {
        }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            throw new UnintentionalCodeFirstException();
        }

        public virtual DbSet<FiscalYear> FiscalYear { get; set; }
        public virtual DbSet<Item> Item { get; set; }
        public virtual DbSet<Stock> Stock { get; set; }
        public virtual DbSet<ItemStockSummary> ItemStockSummary { get; set; }
        /// <summary>
        /// Views that Sepidar.CreateFunctionsAndViews creates in this database.
        /// </summary>
        public virtual DbSet<vTotalYearSell> vTotalYearSell { get; set; }
        public virtual DbSet<vTotalMonthSell> vTotalMonthSell { get; set; }
        public virtual DbSet<Invoices> Invoices { get; set; }
        public virtual DbSet<InvoiceItems> InvoiceItems { get; set; }

        /// <summary>
        /// The Hash functions are also created by Sepidar.CreateFunctionsAndViews. Their names here
        /// and in the store model must match.
        /// </summary>
        [DbFunction("SepidarOfflineEntities", "HashFiscalYear")]
        public virtual IQueryable<HashFiscalYear_Result> HashFiscalYear()
        {
            return ((IObjectContextAdapter)this).ObjectContext.CreateQuery<HashFiscalYear_Result>("[SepidarOfflineEntities].[HashFiscalYear]()");
        }

        [DbFunction("SepidarOfflineEntities", "HashItem")]
        public virtual IQueryable<HashItem_Result> HashItem()
        {
            return ((IObjectContextAdapter)this).ObjectContext.CreateQuery<HashItem_Result>("[SepidarOfflineEntities].[HashItem]()");
        }

        [DbFunction("SepidarOfflineEntities", "HashStock")]
        public virtual IQueryable<HashStock_Result> HashStock()
        {
            return ((IObjectContextAdapter)this).ObjectContext.CreateQuery<HashStock_Result>("[SepidarOfflineEntities].[HashStock]()");
        }

        [DbFunction("SepidarOfflineEntities", "HashItemStockSummary")]
        public virtual IQueryable<HashItemStockSummary_Result> HashItemStockSummary()
        {
            return ((IObjectContextAdapter)this).ObjectContext.CreateQuery<HashItemStockSummary_Result>("[SepidarOfflineEntities].[HashItemStockSummary]()");
        }
    }
}
