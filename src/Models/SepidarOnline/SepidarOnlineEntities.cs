/*
 * An Entity Framework 6 database-first context for the SepidarOnline connection. It exposes five
 * entity sets and wraps store functions as IQueryable results. Each query runs only when
 * enumerated, and further LINQ composes onto it before it executes.
 */
using System;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Core.Objects;
using System.Linq;

namespace Salary.Models.SepidarOnline
{
    public class SepidarOnlineEntities : DbContext
    {
        /// <summary>
        /// The "name=" form requires a connection string with this name in configuration; Entity
        /// Framework throws if none is found.
        /// </summary>
        public SepidarOnlineEntities()
            : base("name=SepidarOnlineEntities")
        {
        }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // The model must come from the mapping files. If the context is ever asked to build
            // its model code-first, it throws instead.
            throw new UnintentionalCodeFirstException();
        }
    
        public virtual DbSet<tItem> tItem { get; set; }
        public virtual DbSet<tItemStockSummary> tItemStockSummary { get; set; }
        public virtual DbSet<tStock> tStock { get; set; }
        public virtual DbSet<tFiscalYear> tFiscalYear { get; set; }
        public virtual DbSet<vItem> vItem { get; set; }

        /// <summary>
        /// The DbFunction namespace and name must match the function in the conceptual model.
        /// CreateQuery builds an Entity SQL call that is not sent until the result is enumerated.
        /// </summary>
        [DbFunction("SepidarOnlineEntities", "OnlineHashItem")]
        public virtual IQueryable<OnlineHashItem_Result> OnlineHashItem()
        {
            return ((IObjectContextAdapter)this).ObjectContext.CreateQuery<OnlineHashItem_Result>("[SepidarOnlineEntities].[OnlineHashItem]()");
        }
    
        [DbFunction("SepidarOnlineEntities", "OnlineHashItemStockSummary")]
        public virtual IQueryable<OnlineHashItemStockSummary_Result> OnlineHashItemStockSummary()
        {
            return ((IObjectContextAdapter)this).ObjectContext.CreateQuery<OnlineHashItemStockSummary_Result>("[SepidarOnlineEntities].[OnlineHashItemStockSummary]()");
        }
    
        [DbFunction("SepidarOnlineEntities", "OnlineHashStock")]
        public virtual IQueryable<OnlineHashStock_Result> OnlineHashStock()
        {
            return ((IObjectContextAdapter)this).ObjectContext.CreateQuery<OnlineHashStock_Result>("[SepidarOnlineEntities].[OnlineHashStock]()");
        }
    
        [DbFunction("SepidarOnlineEntities", "OnlineHashFiscalYear")]
        public virtual IQueryable<OnlineHashFiscalYear_Result> OnlineHashFiscalYear()
        {
            return ((IObjectContextAdapter)this).ObjectContext.CreateQuery<OnlineHashFiscalYear_Result>("[SepidarOnlineEntities].[OnlineHashFiscalYear]()");
        }
    
        [DbFunction("SepidarOnlineEntities", "fItemStockSummeryTotal")]
        public virtual IQueryable<fItemStockSummeryTotal_Result> fItemStockSummeryTotal(Nullable<int> fiscalYearRef, Nullable<int> establishYearFiscalRef)
        {
            // With no value, the parameter is created from the type int alone, so a typed SQL NULL
            // is passed; a bare null would carry no type.
            var fiscalYearRefParameter = fiscalYearRef.HasValue ?
                new ObjectParameter("FiscalYearRef", fiscalYearRef) :
                new ObjectParameter("FiscalYearRef", typeof(int));
    
            var establishYearFiscalRefParameter = establishYearFiscalRef.HasValue ?
                new ObjectParameter("EstablishYearFiscalRef", establishYearFiscalRef) :
                new ObjectParameter("EstablishYearFiscalRef", typeof(int));
    
            // The @FiscalYearRef and @EstablishYearFiscalRef names in the Entity SQL text must
            // match the ObjectParameter names above.
            return ((IObjectContextAdapter)this).ObjectContext.CreateQuery<fItemStockSummeryTotal_Result>("[SepidarOnlineEntities].[fItemStockSummeryTotal](@FiscalYearRef, @EstablishYearFiscalRef)", fiscalYearRefParameter, establishYearFiscalRefParameter);
        }
    }
}
