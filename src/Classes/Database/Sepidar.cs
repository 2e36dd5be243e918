/*
 * Sets up SQL objects in the offline database and then copies four tables from it into the online
 * database. CreateFunctionsAndViews creates hash functions, a rounding function, two indexed
 * yearly views and several reporting views, each only when a catalog lookup finds it missing.
 * SyncDatabases runs that step first and, only if it returns true, reads per-row SHA1 hashes from
 * both databases for fiscal years, items, stocks and stock summaries. It walks each pair of
 * id-sorted lists to queue inserts, deletes and updates on the online context, saving after each
 * table. Two small helpers read the inventory fiscal year setting and turn Arabic letters into
 * their Persian forms.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;

namespace Salary.Classes.Database
{
    class Sepidar
    {
        /// <summary>
        /// Yearly totals of returned invoices per FiscalYearRef. The view is schema-bound, which
        /// SQL Server requires before the view can be indexed, and COUNT_BIG(*) goes with GROUP BY
        /// in an indexed view. ISNULL turns missing amounts into 0 before summing.
        /// </summary>
        const string TotalSaleReturnedInYearView = "CREATE view [dbo].[vTotalSaleReturnedInYear] with schemabinding\r\nas\r\nSELECT       COUNT_BIG(*) as [Count],FiscalYearRef, SUM(ISNULL(PriceInBaseCurrency,0) - ISNULL(DiscountInBaseCurrency,0)) AS PriceBeforeTax, \r\n                                                   SUM(ISNULL(NetPriceInBaseCurrency,0)) AS NetPrice\r\n                          FROM            SLS.ReturnedInvoice\r\n                          GROUP BY FiscalYearRef";
        /// <summary>
        /// Turns vTotalSaleReturnedInYear into an indexed view. The view must already exist, so
        /// CreateFunctionsAndViews runs this right after CreateView for it. Uniqueness holds
        /// because the view has one row per FiscalYearRef.
        /// </summary>
        const string TotalSaleReturnedInYearViewIndex = "create unique clustered index PX_vTotalSaleReturnedInYear on dbo.vTotalSaleReturnedInYear(FiscalYearRef)";
        /// <summary>
        /// Same shape as the returned-invoice view but over SLS.Invoice. It gives one row per
        /// fiscal year with price minus discount and net price summed in base currency.
        /// </summary>
        const string TotalSaleInYearView = "CREATE view [dbo].[vTotalSaleInYear] with schemabinding\r\nas\r\nSELECT       COUNT_BIG(*) as [Count],FiscalYearRef, SUM(ISNULL(PriceInBaseCurrency,0) - ISNULL(DiscountInBaseCurrency,0)) AS PriceBeforeTax, \r\n                                                   SUM(ISNULL(NetPriceInBaseCurrency,0)) AS NetPrice\r\n                          FROM            SLS.Invoice\r\n                          GROUP BY FiscalYearRef";
        /// <summary>
        /// Clustered index that materialises vTotalSaleInYear. vTotalYearSell reads it WITH
        /// (NOEXPAND), so this index must exist before that view is used.
        /// </summary>
        const string TotalSaleInYearViewIndex = "create unique clustered index PX_vTotalSaleInYear on dbo.vTotalSaleInYear(FiscalYearRef)";
        /// <summary>
        /// Groups invoices and returns by Shamsi year and month, then full-outer-joins them so a
        /// month with only sales or only returns still gets a row, dated by the side it has.
        /// Missing sides become 0 before subtracting.
        /// </summary>
        const string TotalSellView = "create view dbo.vTotalMonthSell as \r\nSELECT       isnull(t_1.Year,isnull(tr.Year,0)) as Year, isnull(t_1.Month,isnull(tr.Month,0)) as Month, dbo.fRoundPrice(ISNULL(t_1.PriceBeforeTax, 0)) AS InvoicePriceBeforeTax, dbo.fRoundPrice(ISNULL(t_1.NetPrice, 0)) AS NetInovicePrice, dbo.fRoundPrice(ISNULL(tr.PriceBeforeTax, 0)) AS ReturnedPriceBeforeTax, dbo.fRoundPrice(ISNULL(tr.NetPrice, 0)) AS ReturnedNetPrice, \r\n                         dbo.fRoundPrice(ISNULL(t_1.PriceBeforeTax, 0) - ISNULL(tr.PriceBeforeTax, 0)) AS NetPriceBeforeTax, dbo.fRoundPrice(ISNULL(t_1.NetPrice, 0) - ISNULL(tr.NetPrice, 0)) AS NetPrice\r\nFROM            (SELECT       ISNULL(FMK.sgfn_DateToShamsiDatePart(Date, 'Y'), 0) AS Year, ISNULL(FMK.sgfn_DateToShamsiDatePart(Date, 'M'), 0) AS Month, SUM(PriceInBaseCurrency - DiscountInBaseCurrency) AS PriceBeforeTax, \r\n                                                   SUM(NetPriceInBaseCurrency) AS NetPrice\r\n                          FROM            SLS.Invoice AS t\r\n                          GROUP BY FMK.sgfn_DateToShamsiDatePart(Date, 'Y'), FMK.sgfn_DateToShamsiDatePart(Date, 'M')) AS t_1 FULL OUTER JOIN\r\n                             (SELECT       FMK.sgfn_DateToShamsiDatePart(Date, 'Y') AS Year, FMK.sgfn_DateToShamsiDatePart(Date, 'M') AS Month, SUM(PriceInBaseCurrency - DiscountInBaseCurrency) AS PriceBeforeTax, SUM(NetPriceInBaseCurrency) \r\n                                                         AS NetPrice\r\n                               FROM             SLS.ReturnedInvoice AS t\r\n                               GROUP BY  FMK.sgfn_DateToShamsiDatePart(Date, 'Y'), FMK.sgfn_DateToShamsiDatePart(Date, 'M')) AS tr ON t_1.Year = tr.Year AND tr.Month = t_1.Month";
        /// <summary>
        /// Yearly sales against returns, read straight from the two indexed views through NOEXPAND.
        /// The inner join to FMK.FiscalYear runs on the sales side's FiscalYearRef, so a year that
        /// has returns but no sales gets no row. Year comes from casting the fiscal year's Title to
        /// int, so the Title must hold digits. All amounts pass through fRoundPrice, which must
        /// exist first.
        /// </summary>
        const string TotalYearSellView = "create view dbo.vTotalYearSell as\r\n(SELECT        CAST(ft.Title AS int) AS Year, dbo.fRoundPrice(ISNULL(t_1.PriceBeforeTax, 0)) AS InvoicePriceBeforeTax, dbo.fRoundPrice(ISNULL(t_1.NetPrice, 0)) AS NetInovicePrice, dbo.fRoundPrice(ISNULL(tr.PriceBeforeTax, 0)) \r\n                         AS ReturnedPriceBeforeTax, dbo.fRoundPrice(ISNULL(tr.NetPrice, 0)) AS ReturnedNetPrice, dbo.fRoundPrice(ISNULL(t_1.PriceBeforeTax, 0) - ISNULL(tr.PriceBeforeTax, 0)) AS NetPriceBeforeTax, \r\n                         dbo.fRoundPrice(ISNULL(t_1.NetPrice, 0) - ISNULL(tr.NetPrice, 0)) AS NetPrice, ft.FiscalYearId\r\nFROM            (SELECT        FiscalYearRef, PriceBeforeTax, NetPrice\r\n                           FROM            dbo.vTotalSaleInYear AS t WITH (NOEXPAND)) AS t_1 FULL OUTER JOIN\r\n                             (SELECT        FiscalYearRef, PriceBeforeTax, NetPrice\r\n                                FROM            dbo.vTotalSaleReturnedInYear AS t WITH (NOEXPAND)) AS tr ON t_1.FiscalYearRef = tr.FiscalYearRef INNER JOIN\r\n                         FMK.FiscalYear AS ft ON ft.FiscalYearId = t_1.FiscalYearRef)";
        /// <summary>
        /// Lists current-year invoices with the customer's DL code, keeping only rows whose
        /// FiscalYearRef equals what dbo.fGetFiscalYear() returns when the view is queried.
        /// </summary>
        const string InvoicesView = "create view dbo.Invoices as (select I.InvoiceId, I.Number, I.[Date], I.[NetPrice], P.DLCode as CustomerNo from SLS.Invoice I join GNR.[vwParty] P on I.CustomerPartyRef = P.PartyId \r\n  where I.FiscalYearRef = [dbo].[fGetFiscalYear]()\r\n )";
        /// <summary>
        /// Invoice lines joined to their item to add the item Code. The tables are named with a
        /// three-part name that includes the database name, so the view only resolves in a database
        /// that can see that name.
        /// </summary>
        const string InvioceItemView = "create view dbo.InvoiceItems as (SELECT II.[InvoiceRef],II.[RowID],II.[ItemRef],I.Code,II.[Quantity],II.[Fee],II.[Price],II.[Discount],II.[NetPrice]\r\n  FROM [Sepidar01].[SLS].[InvoiceItem] II\r\n  join [Sepidar01].[INV].[vwItem] I on II.ItemRef = I.ItemID)";
        /// <summary>
        /// Scales an amount down by 10,000,000 and rounds to a whole number. For example,
        /// 123,456,789 gives 12.35 and rounds to 12, and 125,000,000 gives 12.5 and rounds to 13.
        /// The parameter is a plain decimal, which in SQL Server means decimal(18,0), so fractional
        /// input is rounded on entry.
        /// </summary>
        const string RoundPriceFunction = "CREATE FUNCTION dbo.fRoundPrice(@value as decimal)\r\nRETURNS bigint\r\nAS\r\nBEGIN\t\t\r\n\tRETURN round(@value / 10000000,0)\r\n\r\nEND";

        /// <summary>
        /// One SHA1 hash per fiscal year built from StartDate and EndDate joined with '|'.
        /// CompareFiscalYear compares these bytes with the online hash, so both sides must cast and
        /// join the same columns in the same order. A NULL column makes the concatenation and the
        /// hash NULL.
        /// </summary>
        const string HashFiscalYearFunction = "Create FUNCTION [dbo].[HashFiscalYear]()\r\nRETURNS TABLE\r\nAS\r\nRETURN\r\n(\r\n        SELECT FiscalYearId, HASHBYTES('SHA1', cast(StartDate as varchar(250)) + '|' + cast(EndDate as varchar(250)))   as [Hash]\r\n        from FMK.FiscalYear\r\n )";
        /// <summary>
        /// Item hash over IsActive, Code and Title. These are the same fields CompareItem copies on
        /// update, so a change in any other column is not picked up.
        /// </summary>
        const string HashItemFunction = "CREATE FUNCTION [dbo].[HashItem]()\r\nRETURNS TABLE\r\nAS\r\nRETURN\r\n(\r\n    SELECT ItemID, HASHBYTES('SHA1', cast(IsActive as nvarchar(250)) + '|' + cast(Code as nvarchar(250)) + '|' + \r\n\t\t\t\t\t\t\t\t\t\tcast(Title as nvarchar(250))) as [Hash]\r\n        from INV.Item\r\n)";
        /// <summary>
        /// Stock-summary hash over the six columns that CompareStockSummery copies. Numbers are
        /// cast to varchar, so the online side must give the same text for equal values or every
        /// row will look changed.
        /// </summary>
        const string HashItemStockSummaryFunction = "CREATE FUNCTION [dbo].[HashItemStockSummary]()\r\nRETURNS TABLE \r\nAS\r\nRETURN \r\n(\r\n\tSELECT ItemStockSummaryId, HASHBYTES('SHA1', cast(StockRef as varchar(250)) + '|' + \r\n\t\t\t\t\t\t\t\t\t\tcast(ItemRef as varchar(250)) + '|' + \r\n\t\t\t\t\t\t\t\t\t\tcast(InputQuantity as varchar(250)) + '|' + \r\n\t\t\t\t\t\t\t\t\t\tcast(OutputQuantity as varchar(250)) + '|' + \r\n\t\t\t\t\t\t\t\t\t\tcast(SaleQuantity as varchar(250)) + '|' + cast(FiscalYearRef as varchar(250)))  as [Hash]\r\n\tfrom INV.ItemStockSummary\t\r\n)";
        /// <summary>
        /// Stock hash over IsActive, Code and Title, matching the fields CompareStock writes.
        /// </summary>
        const string HashStockFunction = "CREATE FUNCTION [dbo].[HashStock]()\r\nRETURNS TABLE \r\nAS\r\nRETURN \r\n(\r\n\tSELECT StockId, HASHBYTES('SHA1',cast(IsActive as nvarchar(250)) + '|' + cast(Code as nvarchar(250)) + '|' + \r\n\t\t\t\t\t\t\t\t\t\tcast(Title as nvarchar(250)))   as [Hash]\tfrom INV.Stock\t\r\n)";

        /// <summary>
        /// Creates each object in order and stops at the first false. Order matters: fRoundPrice
        /// must come before the sales views that call it, each indexed view must exist before its
        /// index, and both indexes must exist before vTotalYearSell reads them with NOEXPAND. The
        /// Create helpers return true in both branches, so in practice the chain stops only if a
        /// call throws.
        /// </summary>
        public static async System.Threading.Tasks.Task<bool> CreateFunctionsAndViews()
        {
            // Works on its own offline context, separate from the ones SyncDatabases opens. All
            // objects are created in the offline database only.
            var db = new Models.SepidarOffline.SepidarOfflineEntities();
            if (!await CreateFunction(db, "HashItem", HashItemFunction))
                return false;
            if (!await CreateFunction(db, "HashItemStockSummary", HashItemStockSummaryFunction))
                return false;
            if (!await CreateFunction(db, "HashStock", HashStockFunction))
                return false;
            if (!await CreateFunction(db, "HashFiscalYear", HashFiscalYearFunction))
                return false;
            if (!await CreateFunction(db, "fRoundPrice", RoundPriceFunction))
                return false;
            if (!await CreateView(db, "vTotalSaleInYear", TotalSaleInYearView))
                return false;
            if (!await CreateIndex(db, "PX_vTotalSaleInYear", "dbo.vTotalSaleInYear", TotalSaleInYearViewIndex))
                return false;
            if (!await CreateView(db, "vTotalSaleReturnedInYear", TotalSaleReturnedInYearView))
                return false;
            if (!await CreateIndex(db, "PX_vTotalSaleReturnedInYear", "dbo.vTotalSaleReturnedInYear", TotalSaleReturnedInYearViewIndex))
                return false;
            if (!await CreateView(db, "vTotalMonthSell", TotalSellView))
                return false;
            if (!await CreateView(db, "vTotalYearSell", TotalYearSellView))
                return false;
            if (!await CreateView(db, "Invoices", InvoicesView))
                return false;
            if (!await CreateView(db, "InvoiceItems", InvioceItemView))
                return false;

            return true;
        }
        /// <summary>
        /// Counts SQL modules, joined to sys.objects, whose type_desc contains the given text and
        /// whose name matches. The type is wrapped in '%', so "function" can match both
        /// table-valued and scalar function kinds under a case-insensitive collation. The name is
        /// not schema-qualified, so an object with the same name in any schema counts as existing.
        /// </summary>
        static async System.Threading.Tasks.Task<bool> CheckModuleIsExists(Models.SepidarOffline.SepidarOfflineEntities db, string type, string name)
        {
            return await db.Database.SqlQuery<int>("SELECT count(*) FROM sys.sql_modules m INNER JOIN sys.objects o ON m.object_id = o.object_id " +
                "WHERE type_desc like @type and name = @name", new System.Data.SqlClient.SqlParameter("type", "%" + type + "%"), new System.Data.SqlClient.SqlParameter("name", name)).FirstOrDefaultAsync() > 0;
        }
        /// <summary>
        /// Finds the index by name on the object that OBJECT_ID resolves. If the object does not
        /// exist, OBJECT_ID gives NULL, no row matches, and the result is false. Null arguments are
        /// sent as empty strings so the parameters always have a value.
        /// </summary>
        static async System.Threading.Tasks.Task<bool> CheckIndexIsExists(Models.SepidarOffline.SepidarOfflineEntities db, string indexName, string objectNameWithSchema)
        {
            return await db.Database.SqlQuery<int>("SELECT Count(*) FROM sys.indexes WHERE name=@indexName AND object_id = OBJECT_ID(@objectName)",
                new System.Data.SqlClient.SqlParameter("indexName", indexName ?? ""), new System.Data.SqlClient.SqlParameter("objectName", objectNameWithSchema ?? "")).FirstOrDefaultAsync() > 0;
        }

        static async System.Threading.Tasks.Task<bool> CheckFunctionIsExists(Models.SepidarOffline.SepidarOfflineEntities db, string name)
        {
            return await CheckModuleIsExists(db, "function", name);
        }
        static async System.Threading.Tasks.Task<bool> CheckViewIsExists(Models.SepidarOffline.SepidarOfflineEntities db, string name)
        {
            return await CheckModuleIsExists(db, "view", name);
        }
        /// <summary>
        /// Runs the CREATE text only when no function with that name is found, which lets
        /// CreateFunctionsAndViews be called on every sync. An existing function is left as it is
        /// even if the text here differs.
        /// </summary>
        static async System.Threading.Tasks.Task<bool> CreateFunction(Models.SepidarOffline.SepidarOfflineEntities db, string name, string function)
        {
            if (!(await CheckFunctionIsExists(db, name)))
            {
                await db.Database.ExecuteSqlCommandAsync(function);
                return true;
            }
            else
                return true;
        }
        /// <summary>
        /// Same check-then-create rule as CreateFunction but for views. An existing view keeps its
        /// old definition.
        /// </summary>
        static async System.Threading.Tasks.Task<bool> CreateView(Models.SepidarOffline.SepidarOfflineEntities db, string name, string view)
        {
            if (!(await CheckViewIsExists(db, name)))
            {
                await db.Database.ExecuteSqlCommandAsync(view);
                return true;
            }
            else
                return true;
        }
        /// <summary>
        /// Creates the index only if sys.indexes has no index with that name on the given object.
        /// The object name must include the schema, for example "dbo.vTotalSaleInYear", so that
        /// OBJECT_ID resolves it.
        /// </summary>
        static async System.Threading.Tasks.Task<bool> CreateIndex(Models.SepidarOffline.SepidarOfflineEntities db, string indexName, string objectNameWithSchema, string command)
        {
            if (!(await CheckIndexIsExists(db, indexName, objectNameWithSchema)))
            {
                await db.Database.ExecuteSqlCommandAsync(command);
                return true;
            }
            else
                return true;
        }

        /// <summary>
        /// Returns false only when CreateFunctionsAndViews does. Each Compare method calls
        /// SaveChangesAsync itself, so if a later table throws, the tables before it stay saved.
        /// The four tables run one after another on the same two contexts.
        /// </summary>
        public static async System.Threading.Tasks.Task<bool> SyncDatabases()
        {
            using (var offDb = new Models.SepidarOffline.SepidarOfflineEntities())
            using (var onDb = new Models.SepidarOnline.SepidarOnlineEntities())
            {
                if (await CreateFunctionsAndViews())
                {
                    await CompareFiscalYear(offDb, onDb);
                    await CompareItem(offDb, onDb);
                    await CompareStock(offDb, onDb);
                    await CompareStockSummery(offDb, onDb);
                    return true;
                }
                else
                    return false;
            }

        }

        /// <summary>
        /// Compares only the first a.Length bytes, so b must be at least as long as a. SHA1 hashes
        /// from HASHBYTES are 20 bytes on both sides. A NULL hash on either side counts as changed.
        /// </summary>
        static bool CompareByteArray(byte[] a, byte[] b)
        {
            if (a == null || b == null)
                return false;
            for (int i = 0; i < a.Length; i++)
            {
                if (a[i] != b[i])
                    return false;
            }
            return true;
        }

        /// <summary>
        /// This is a merge walk over two hash lists, both read in ascending ItemID order. i moves
        /// through offline rows and j through online rows. Equal ids with different hashes are
        /// updated. Online ids below the current offline id, or left once the offline rows end, are
        /// deleted, and offline ids below the current online id, or left once the online rows end,
        /// are added. For example, offline [1,3,4] against online [2,3] adds 1, deletes 2, updates
        /// 3 if needed and adds 4. Nothing is written until SaveChangesAsync at the end.
        /// </summary>
        static async System.Threading.Tasks.Task CompareItem(Models.SepidarOffline.SepidarOfflineEntities offlineDb, Models.SepidarOnline.SepidarOnlineEntities onlineDb)
        {
            // Both lists must be sorted by the same key for the merge walk to pair equal ids. Each
            // entry holds only an id and a hash, so full rows are loaded only for ids that need
            // writing.
            var offlineHash = await offlineDb.HashItem().OrderBy(x => x.ItemID).ToListAsync();
            var onlineHash = await onlineDb.OnlineHashItem().OrderBy(x => x.ItemID).ToListAsync();

            int i = 0, j = 0;
            while (i < offlineHash.Count || j < onlineHash.Count)
            {
                // An offline row below the current online id, or left once every online row has
                // been consumed, is new and is inserted.
                if (j >= onlineHash.Count || (i < offlineHash.Count && offlineHash[i].ItemID < onlineHash[j].ItemID))
                {
                    var offId = offlineHash[i].ItemID;
                    // Loads the full offline row to copy its columns. Its ItemID is the same as
                    // the hash row's, so the online row keeps the offline key.
                    var item = await offlineDb.Item.Where(x => x.ItemID == offId).FirstOrDefaultAsync();
                    onlineDb.tItem.Add(new Models.SepidarOnline.tItem()
                    {
                        ItemID = item.ItemID,
                        Code = item.Code,
                        Title = item.Title,
                        IsActive = item.IsActive,
                        ShowInList = true
                    });
                    i++;
                }
                else if (i >= offlineHash.Count || offlineHash[i].ItemID > onlineHash[j].ItemID)
                {
                    // A stub with only the key is attached and then removed. This marks the row
                    // for deletion without loading it from the online database.
                    var deleteOnRecord = new Models.SepidarOnline.tItem() { ItemID = onlineHash[j].ItemID };
                    onlineDb.tItem.Attach(deleteOnRecord);
                    onlineDb.tItem.Remove(deleteOnRecord);
                    j++;
                }
                else
                {
                    // Equal ids reach this branch. A hash mismatch, including a NULL hash on
                    // either side, reloads both rows. The online row is tracked, so the
                    // assignments below are saved by the final SaveChangesAsync.
                    if (CompareByteArray(offlineHash[i].Hash, onlineHash[j].Hash) == false)
                    {
                        var offId = offlineHash[i].ItemID;
                        var onId = onlineHash[j].ItemID;
                        var offlineItem = await offlineDb.Item.Where(x => x.ItemID == offId).FirstOrDefaultAsync();
                        var ee = await onlineDb.tItem.Where(x => x.ItemID == onId).FirstOrDefaultAsync();

                        ee.Code = offlineItem.Code;
                        ee.Title = offlineItem.Title;
                        ee.IsActive = offlineItem.IsActive;
                    }
                    i++;
                    j++;
                }
            }
            await onlineDb.SaveChangesAsync();
        }


        /// <summary>
        /// Uses the same merge walk as CompareItem, keyed by FiscalYearId. Inserts and updates copy
        /// StartDate and EndDate, which are exactly the two columns the offline hash covers.
        /// </summary>
        static async System.Threading.Tasks.Task CompareFiscalYear(Models.SepidarOffline.SepidarOfflineEntities offlineDb, Models.SepidarOnline.SepidarOnlineEntities onlineDb)
        {
            var offlineHash = await offlineDb.HashFiscalYear().OrderBy(x => x.FiscalYearId).ToListAsync();
            var onlineHash = await onlineDb.OnlineHashFiscalYear().OrderBy(x => x.FiscalYearId).ToListAsync();

            int i = 0, j = 0;
            while (i < offlineHash.Count || j < onlineHash.Count)
            {
                if (j >= onlineHash.Count || (i < offlineHash.Count && offlineHash[i].FiscalYearId < onlineHash[j].FiscalYearId))
                {
                    var offId = offlineHash[i].FiscalYearId;
                    var item = await offlineDb.FiscalYear.Where(x => x.FiscalYearId == offId).FirstOrDefaultAsync();
                    onlineDb.tFiscalYear.Add(new Models.SepidarOnline.tFiscalYear()
                    {
                        FiscalYearId = item.FiscalYearId,
                        StartDate = item.StartDate,
                        EndDate = item.EndDate
                    });
                    i++;
                }
                else if (i >= offlineHash.Count || offlineHash[i].FiscalYearId > onlineHash[j].FiscalYearId)
                {
                    // The stub holds only the key, so it is marked for deletion without being read
                    // first.
                    var deleteOnRecord = new Models.SepidarOnline.tFiscalYear() { FiscalYearId = onlineHash[j].FiscalYearId };
                    onlineDb.tFiscalYear.Attach(deleteOnRecord);
                    onlineDb.tFiscalYear.Remove(deleteOnRecord);
                    j++;
                }
                else
                {
                    if (CompareByteArray(offlineHash[i].Hash, onlineHash[j].Hash) == false)
                    {
                        var offId = offlineHash[i].FiscalYearId;
                        var onId = onlineHash[j].FiscalYearId;
                        var offlineItem = await offlineDb.FiscalYear.Where(x => x.FiscalYearId == offId).FirstOrDefaultAsync();
                        var ee = await onlineDb.tFiscalYear.Where(x => x.FiscalYearId == onId).FirstOrDefaultAsync();

                        ee.StartDate = offlineItem.StartDate;
                        ee.EndDate = offlineItem.EndDate;
                    }
                    i++;
                    j++;
                }
            }
            await onlineDb.SaveChangesAsync();
        }

        /// <summary>
        /// Uses the same merge walk as CompareItem, keyed by stock id. The hash lists use the
        /// property StockId while the entity sets use StockID, and both hold the same key value.
        /// Unlike items, new stock rows get no extra flag.
        /// </summary>
        static async System.Threading.Tasks.Task CompareStock(Models.SepidarOffline.SepidarOfflineEntities offlineDb, Models.SepidarOnline.SepidarOnlineEntities onlineDb)
        {
            var offlineHash = await offlineDb.HashStock().OrderBy(x => x.StockId).ToListAsync();
            var onlineHash = await onlineDb.OnlineHashStock().OrderBy(x => x.StockId).ToListAsync();

            int i = 0, j = 0;
            while (i < offlineHash.Count || j < onlineHash.Count)
            {
                if (j >= onlineHash.Count || (i < offlineHash.Count && offlineHash[i].StockId < onlineHash[j].StockId))
                {
                    var offId = offlineHash[i].StockId;
                    var item = await offlineDb.Stock.Where(x => x.StockID == offId).FirstOrDefaultAsync();
                    onlineDb.tStock.Add(new Models.SepidarOnline.tStock()
                    {
                        StockID = item.StockID,
                        Code = item.Code,
                        Title = item.Title,
                        IsActive = item.IsActive
                    });
                    i++;
                }
                else if (i >= offlineHash.Count || offlineHash[i].StockId > onlineHash[j].StockId)
                {
                    var deleteOnRecord = new Models.SepidarOnline.tStock() { StockID = onlineHash[j].StockId };
                    onlineDb.tStock.Attach(deleteOnRecord);
                    onlineDb.tStock.Remove(deleteOnRecord);
                    j++;
                }
                else
                {
                    if (CompareByteArray(offlineHash[i].Hash, onlineHash[j].Hash) == false)
                    {
                        var offId = offlineHash[i].StockId;
                        var onId = onlineHash[j].StockId;
                        var offlineItem = await offlineDb.Stock.Where(x => x.StockID == offId).FirstOrDefaultAsync();
                        var ee = await onlineDb.tStock.Where(x => x.StockID == onId).FirstOrDefaultAsync();

                        ee.Code = offlineItem.Code;
                        ee.Title = offlineItem.Title;
                        ee.IsActive = offlineItem.IsActive;
                    }
                    i++;
                    j++;
                }
            }
            await onlineDb.SaveChangesAsync();
        }
        /// <summary>
        /// Uses the same merge walk, keyed by ItemStockSummaryId. Inserts and updates copy the six
        /// hashed columns, so after saving, the online hash for that row should match the offline
        /// one.
        /// </summary>
        static async System.Threading.Tasks.Task CompareStockSummery(Models.SepidarOffline.SepidarOfflineEntities offlineDb, Models.SepidarOnline.SepidarOnlineEntities onlineDb)
        {
            var offlineHash = await offlineDb.HashItemStockSummary().OrderBy(x => x.ItemStockSummaryId).ToListAsync();
            var onlineHash = await onlineDb.OnlineHashItemStockSummary().OrderBy(x => x.ItemStockSummaryId).ToListAsync();

            int i = 0, j = 0;
            while (i < offlineHash.Count || j < onlineHash.Count)
            {
                if (j >= onlineHash.Count || (i < offlineHash.Count && offlineHash[i].ItemStockSummaryId < onlineHash[j].ItemStockSummaryId))
                {
                    var offId = offlineHash[i].ItemStockSummaryId;
                    // The entity set names its key ItemStockSummaryID while the hash rows use
                    // ItemStockSummaryId, and both carry the same id.
                    var item = await offlineDb.ItemStockSummary.Where(x => x.ItemStockSummaryID == offId).FirstOrDefaultAsync();
                    onlineDb.tItemStockSummary.Add(new Models.SepidarOnline.tItemStockSummary()
                    {
                        InputQuantity = item.InputQuantity,
                        ItemRef = item.ItemRef,
                        ItemStockSummaryID = item.ItemStockSummaryID,
                        OutputQuantity = item.OutputQuantity,
                        SaleQuantity = item.SaleQuantity,
                        StockRef = item.StockRef,
                        FiscalYearRef = item.FiscalYearRef
                    });
                    i++;
                }
                else if (i >= offlineHash.Count || offlineHash[i].ItemStockSummaryId > onlineHash[j].ItemStockSummaryId)
                {
                    var deleteOnRecord = new Models.SepidarOnline.tItemStockSummary() { ItemStockSummaryID = onlineHash[j].ItemStockSummaryId };
                    onlineDb.tItemStockSummary.Attach(deleteOnRecord);
                    onlineDb.tItemStockSummary.Remove(deleteOnRecord);
                    j++;
                }
                else
                {
                    if (CompareByteArray(offlineHash[i].Hash, onlineHash[j].Hash) == false)
                    {
                        var offId = offlineHash[i].ItemStockSummaryId;
                        var onId = onlineHash[j].ItemStockSummaryId;
                        var offlineItem = await offlineDb.ItemStockSummary.Where(x => x.ItemStockSummaryID == offId).FirstOrDefaultAsync();
                        var ee = await onlineDb.tItemStockSummary.Where(x => x.ItemStockSummaryID == onId).FirstOrDefaultAsync();

                        ee.InputQuantity = offlineItem.InputQuantity;
                        ee.ItemRef = offlineItem.ItemRef;
                        ee.OutputQuantity = offlineItem.OutputQuantity;
                        ee.SaleQuantity = offlineItem.SaleQuantity;
                        ee.StockRef = offlineItem.StockRef;
                        ee.FiscalYearRef = offlineItem.FiscalYearRef;
                    }
                    i++;
                    j++;
                }
            }
            await onlineDb.SaveChangesAsync();
        }


        /// <summary>
        /// Reads the 'InventoryInstallFiscalYear' value from FMK.Configuration and casts it to int.
        /// If the key is missing, ISNULL gives '0' and the method returns 0. A value that is not
        /// numeric makes the CAST fail in SQL.
        /// </summary>
        public static async System.Threading.Tasks.Task<int> GetCurrentFiscalYear(Models.SepidarOffline.SepidarOfflineEntities  db)
        {
            //  پيدا کردن سال مالى جارى
            var fy2 = await db.Database.SqlQuery<int>("select CAST(ISNULL((SELECT TOP 1 c.Value FROM FMK.Configuration c WHERE c.[Key] = 'InventoryInstallFiscalYear'), '0') AS INT)").FirstOrDefaultAsync();
            return fy2;
        }

        /// <summary>
        /// Replaces Arabic Yeh (U+064A) with Persian Yeh (U+06CC) and Arabic Kaf (U+0643) with
        /// Keheh (U+06A9), so text typed with either keyboard compares equal. For example, "كيك"
        /// becomes "کیک". A null argument throws NullReferenceException.
        /// </summary>
        public static string ReplacePersianCharacters(string str)
        {
            return str.Replace('ي', 'ی').Replace('ك', 'ک');
        }
    }
}
