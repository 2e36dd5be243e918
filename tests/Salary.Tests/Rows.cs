/*
 * Gives tests a DbSet whose LINQ and Entity Framework async queries run over a plain array.
 * Rows<T> exposes a Query<T> as its provider, and Query<T> hands each composed expression to LINQ
 * to Objects, wrapping the result in a new Query<T> so async operators still find
 * IDbAsyncQueryProvider. AsyncEnumerator answers each MoveNextAsync with an already completed
 * task. Add and Remove only record the entity, so tests assert on those lists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;

namespace Salary.Tests
{
    /// <summary>
    /// A context set over in-memory rows, queried with LINQ and Entity Framework's async calls as
    /// the program queries it; it keeps what is added and removed.
    /// </summary>
    internal class Rows<T> : DbSet<T>, IQueryable<T> where T : class
    {
        private readonly Query<T> rows;
        /// <summary>
        /// Neither list changes the rows, so a query made after Add or Remove still sees only the
        /// items given to the constructor.
        /// </summary>
        public readonly List<T> Added = new List<T>();
        public readonly List<T> Removed = new List<T>();

        public Rows(params T[] items)
        {
            rows = new Query<T>(items);
        }

        /// <summary>
        /// These explicit IQueryable members make LINQ operators on the set build over the
        /// in-memory array through Query, not through DbSet's own provider.
        /// </summary>
        Expression IQueryable.Expression => rows.Expression;

        IQueryProvider IQueryable.Provider => rows;

        public override T Add(T entity)
        {
            Added.Add(entity);
            return entity;
        }

        /// <summary>
        /// Attach records nothing and returns the entity as given.
        /// </summary>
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
    internal class Query<T> : IOrderedQueryable<T>, IDbAsyncEnumerable<T>, IDbAsyncQueryProvider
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

        /// <summary>
        /// Each call starts a fresh enumeration of the rows.
        /// </summary>
        public IDbAsyncEnumerator<T> GetAsyncEnumerator() => new AsyncEnumerator(GetEnumerator());

        IDbAsyncEnumerator IDbAsyncEnumerable.GetAsyncEnumerator() => GetAsyncEnumerator();

        /// <summary>
        /// Unlike the generic overload, this result is not wrapped, so async calls cannot follow
        /// it.
        /// </summary>
        public IQueryable CreateQuery(Expression expression) => rows.Provider.CreateQuery(expression);

        /// <summary>
        /// Wrapping each composed query in a new Query keeps ToListAsync and similar calls working
        /// after Where or OrderBy.
        /// </summary>
        public IQueryable<TElement> CreateQuery<TElement>(Expression expression) => new Query<TElement>(rows.Provider.CreateQuery<TElement>(expression));

        public object Execute(Expression expression) => rows.Provider.Execute(expression);

        public TResult Execute<TResult>(Expression expression) => rows.Provider.Execute<TResult>(expression);

        /// <summary>
        /// The token is ignored; the query runs synchronously and the task is returned already
        /// finished. FirstOrDefaultAsync, for example, ends here.
        /// </summary>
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

            /// <summary>
            /// Completes synchronously: the task holds the result of the underlying MoveNext.
            /// </summary>
            public Task<bool> MoveNextAsync(CancellationToken token) => Task.FromResult(rows.MoveNext());

            public void Dispose() => rows.Dispose();
        }
    }
}
