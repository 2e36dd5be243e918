/*
 * Builds each database-first context by reflection and checks that every DbSet property of it
 * renders a SELECT over a bracket-quoted table or view name. It then checks that the composable
 * database functions of two of the contexts render as calls carrying their parameters by name.
 * Both checks only produce SQL text; no query is enumerated.
 */
using Salary.Models;
using Salary.Models.SepidarOffline;
using Salary.Models.SepidarOnline;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Core.Objects;
using System.Linq;
using Xunit;

namespace Salary.Tests
{
    /// <summary>
    /// The database-first models named by the program's connection strings: each context loads its
    /// model and every entity set turns into SQL on its table or view.
    /// </summary>
    public class ModelTests
    {
        /// <summary>
        /// Each row is one context type fed to the theory, so a context added here gets the
        /// entity-set check with no other change.
        /// </summary>
        public static IEnumerable<object[]> Contexts => new[]
        {
            new object[] { typeof(DatabaseEntities) },
            new object[] { typeof(WorkTimeDatabaseEntities) },
            new object[] { typeof(LettersDatabaseEntities) },
            new object[] { typeof(SepidarOnlineEntities) },
            new object[] { typeof(SepidarOfflineEntities) },
        };

        [Theory]
        [MemberData(nameof(Contexts))]
        public void Every_entity_set_turns_into_sql(Type contextType)
        {
            using (var db = (DbContext)Activator.CreateInstance(contextType))
            {
                // Only properties whose type is constructed from DbSet<> count, so other public
                // properties of a context are skipped.
                var sets = contextType.GetProperties().Where(p => p.PropertyType.IsGenericType && p.PropertyType.GetGenericTypeDefinition() == typeof(DbSet<>));
                // In Entity Framework, ToString on a DbSet returns its generated SQL, which
                // contains "FROM [" once the set is mapped onto a quoted table or view.
                foreach (var set in sets)
                    Assert.Contains("FROM [", set.GetValue(db).ToString());
            }
        }

        /// <summary>
        /// The function results below must be ObjectQuery instances, else this cast throws;
        /// ToTraceString returns their SQL text without enumerating them.
        /// </summary>
        private static string Sql(IQueryable query) => ((ObjectQuery)query).ToTraceString();

        [Fact]
        public void Database_functions_turn_into_sql()
        {
            using (var db = new DatabaseEntities())
            using (var workTime = new WorkTimeDatabaseEntities())
            {
                // The argument values are irrelevant: only the parameter names and their order in
                // the call are checked.
                Assert.Contains("[dbo].[FormalFactorsDisplay](@headerID)", Sql(db.FormalFactorsDisplay(5)));
                Assert.Contains("[dbo].[SellVATReport](@fromDate, @toDate, @isReturnOnSalesInvoice, @masterCompanyId)", Sql(db.SellVATReport(DateTime.Today, DateTime.Today, false, 2)));
                Assert.Contains("[dbo].[GetBoughtComponents](@customerId)", Sql(db.GetBoughtComponents(12)));
                Assert.Contains("[dbo].[CalcLeaves](@fkPersonID, @Year, @Month)", Sql(workTime.CalcLeaves(3, 1403, 7)));
            }
        }
    }
}
