using Salary.Models;
using Salary.Models.SepidarOffline;
using Salary.Models.SepidarOnline;
using System;
using System.Collections.Generic;
using System.Data.Entity;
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
        public static IEnumerable<object[]> Contexts => new[]
        {
            new object[] { typeof(LettersDatabaseEntities) },
        };

        [Theory]
        [MemberData(nameof(Contexts))]
        public void Every_entity_set_turns_into_sql(Type contextType)
        {
            using (var db = (DbContext)Activator.CreateInstance(contextType))
            {
                var sets = contextType.GetProperties().Where(p => p.PropertyType.IsGenericType && p.PropertyType.GetGenericTypeDefinition() == typeof(DbSet<>));
                foreach (var set in sets)
                    Assert.Contains("FROM [", set.GetValue(db).ToString());
            }
        }
    }
}
