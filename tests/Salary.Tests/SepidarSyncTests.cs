extern alias program;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading;
using System.Threading.Tasks;
using Xunit;
using Offline = program::Salary.Models.SepidarOffline;
using Online = program::Salary.Models.SepidarOnline;

namespace Salary.Tests
{
    /// <summary>
    /// Sepidar's offline-to-online sync, run over in-memory hash lists and sets: the contexts are
    /// made without their constructors (as in SalaryRulesTests), so nothing reaches SQL Server.
    /// </summary>
    public class SepidarSyncTests
    {
        [Fact]
        public async Task CompareItem_adds_deletes_and_updates_in_one_merge_walk()
        {
            var offline = (OfflineDb)FormatterServices.GetUninitializedObject(typeof(OfflineDb));
            var online = (OnlineDb)FormatterServices.GetUninitializedObject(typeof(OnlineDb));
            // Offline [1,3,4] against online [2,3], each read out of order; item 3's online hash is
            // NULL.
            offline.Hashes = new Query<Offline.HashItem_Result>(new[] { 4, 1, 3 }.Select(id => new Offline.HashItem_Result { ItemID = id, Hash = new byte[] { 7 } }));
            online.Hashes = new Query<Online.OnlineHashItem_Result>(new[] { 3, 2 }.Select(id => new Online.OnlineHashItem_Result { ItemID = id, Hash = id == 3 ? null : new byte[] { 7 } }));
            offline.Item = new Rows<Offline.Item>(new[] { 1, 3, 4 }.Select(id => new Offline.Item { ItemID = id, Code = "new" + id }).ToArray());
            var item3 = new Online.tItem { ItemID = 3, Code = "old" };
            var rows = new Rows<Online.tItem>(new Online.tItem { ItemID = 2 }, item3);
            online.tItem = rows;

            var compare = typeof(Online.SepidarOnlineEntities).Assembly.GetType("Salary.Classes.Database.Sepidar", true).GetMethod("CompareItem", BindingFlags.NonPublic | BindingFlags.Static);
            await (Task)compare.Invoke(null, new object[] { offline, online });

            Assert.Equal(new[] { 1, 4 }, rows.Added.Select(x => x.ItemID));
            Assert.Equal(new[] { 2 }, rows.Removed.Select(x => x.ItemID));
            Assert.Equal("new3", item3.Code);
        }

        private class OfflineDb : Offline.SepidarOfflineEntities
        {
            public IQueryable<Offline.HashItem_Result> Hashes;

            public override IQueryable<Offline.HashItem_Result> HashItem() => Hashes;
        }

        private class OnlineDb : Online.SepidarOnlineEntities
        {
            public IQueryable<Online.OnlineHashItem_Result> Hashes;

            public override IQueryable<Online.OnlineHashItem_Result> OnlineHashItem() => Hashes;

            public override Task<int> SaveChangesAsync() => Task.FromResult(0);
        }

        /// <summary>
        /// A context set over in-memory rows that keeps what is added and removed.
        /// </summary>
        private class Rows<T> : DbSet<T>, IQueryable<T> where T : class
        {
            private readonly Query<T> rows;
            public readonly List<T> Added = new List<T>();
            public readonly List<T> Removed = new List<T>();

            public Rows(params T[] items)
            {
                rows = new Query<T>(items);
            }

            Expression IQueryable.Expression => rows.Expression;

            IQueryProvider IQueryable.Provider => rows;

            public override T Add(T entity)
            {
                Added.Add(entity);
                return entity;
            }

            public override T Attach(T entity) => entity;

            public override T Remove(T entity)
            {
                Removed.Add(entity);
                return entity;
            }
        }

        /// <summary>
        /// In-memory rows that answer Entity Framework's async calls (ToListAsync,
        /// FirstOrDefaultAsync) at once, also after further LINQ such as OrderBy or Where.
        /// </summary>
        private class Query<T> : IOrderedQueryable<T>, IDbAsyncEnumerable<T>, IDbAsyncQueryProvider
        {
            private readonly IQueryable<T> rows;

            public Query(IEnumerable<T> items)
            {
                rows = items.AsQueryable();
            }

            public Type ElementType => typeof(T);

            public Expression Expression => rows.Expression;

            public IQueryProvider Provider => this;

            public IEnumerator<T> GetEnumerator() => rows.GetEnumerator();

            IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

            public IDbAsyncEnumerator<T> GetAsyncEnumerator() => new AsyncEnumerator(GetEnumerator());

            IDbAsyncEnumerator IDbAsyncEnumerable.GetAsyncEnumerator() => GetAsyncEnumerator();

            public IQueryable CreateQuery(Expression expression) => rows.Provider.CreateQuery(expression);

            public IQueryable<TElement> CreateQuery<TElement>(Expression expression) => new Query<TElement>(rows.Provider.CreateQuery<TElement>(expression));

            public object Execute(Expression expression) => rows.Provider.Execute(expression);

            public TResult Execute<TResult>(Expression expression) => rows.Provider.Execute<TResult>(expression);

            public Task<object> ExecuteAsync(Expression expression, CancellationToken token) => Task.FromResult(Execute(expression));

            public Task<TResult> ExecuteAsync<TResult>(Expression expression, CancellationToken token) => Task.FromResult(Execute<TResult>(expression));

            private class AsyncEnumerator : IDbAsyncEnumerator<T>
            {
                private readonly IEnumerator<T> rows;

                public AsyncEnumerator(IEnumerator<T> rows)
                {
                    this.rows = rows;
                }

                public T Current => rows.Current;

                object IDbAsyncEnumerator.Current => rows.Current;

                public Task<bool> MoveNextAsync(CancellationToken token) => Task.FromResult(rows.MoveNext());

                public void Dispose() => rows.Dispose();
            }
        }
    }
}
