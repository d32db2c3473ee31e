/*
 * Builds a query over a table as a chain of deferred in-memory steps. Each operator wraps the
 * current row source in a new function and returns a new query, so nothing runs until enumeration.
 * Each enumeration calls the source again, rereads the rows and compiles the expressions once
 * more.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace SQLite
{
    /// <summary>A query over the rows of a table: the rows are read when it is enumerated, then filtered, ordered and projected in memory</summary>
    public class TableQuery<T> : IQuery<T>
    {
        private readonly Func<IEnumerable<T>> m_source;

        public TableQuery(Func<IEnumerable<T>> source)
        {
            m_source = source;
        }

        public IQuery<T> Where(Expression<Func<T, bool>> predExpr)
        {
            // The predicate is compiled inside the step, so it is compiled again on each
            // enumeration.
            return _Then(rows => rows.Where(predExpr.Compile()));
        }

        public IQuery<T> Take(int n)
        {
            return _Then(rows => rows.Take(n));
        }

        public IQuery<T> Skip(int n)
        {
            return _Then(rows => rows.Skip(n));
        }

        public T ElementAt(int index)
        {
            // Reads the rows from the start up to the index; an index past the end throws.
            return m_source().ElementAt(index);
        }

        public IQuery<T> Deferred()
        {
            // The query is already deferred, so the same instance is returned.
            return this;
        }

        public IQuery<T> OrderBy<U>(Expression<Func<T, U>> orderExpr)
        {
            return _Then(rows => rows.OrderBy(orderExpr.Compile()));
        }

        public IQuery<T> OrderByDescending<U>(Expression<Func<T, U>> orderExpr)
        {
            return _Then(rows => rows.OrderByDescending(orderExpr.Compile()));
        }

        public IQuery<T> ThenBy<U>(Expression<Func<T, U>> orderExpr)
        {
            // The previous step must be OrderBy or OrderByDescending, since otherwise the cast
            // throws when the query is enumerated.
            return _Then(rows => ((IOrderedEnumerable<T>)rows).ThenBy(orderExpr.Compile()));
        }

        public IQuery<T> ThenByDescending<U>(Expression<Func<T, U>> orderExpr)
        {
            return _Then(rows => ((IOrderedEnumerable<T>)rows).ThenByDescending(orderExpr.Compile()));
        }

        public IQuery<TResult> Select<TResult>(Expression<Func<T, TResult>> selector)
        {
            return new TableQuery<TResult>(() => m_source().Select(selector.Compile()));
        }

        public IQuery<TResult> Join<TInner, TKey, TResult>(IQuery<TInner> inner, Expression<Func<T, TKey>> outerKeySelector, Expression<Func<TInner, TKey>> innerKeySelector, Expression<Func<T, TInner, TResult>> resultSelector)
        {
            // The inner query is enumerated by Join when the outer rows are first read.
            return new TableQuery<TResult>(() => m_source().Join(inner, outerKeySelector.Compile(), innerKeySelector.Compile(), resultSelector.Compile()));
        }

        public IEnumerator<T> GetEnumerator()
        {
            return m_source().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private IQuery<T> _Then(Func<IEnumerable<T>, IEnumerable<T>> step)
        {
            // The new query holds the current source, so earlier steps run first: Where then Take
            // filters before it counts.
            return new TableQuery<T>(() => step(m_source()));
        }
    }
}
