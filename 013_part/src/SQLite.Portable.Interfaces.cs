using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace SQLite
{
	/// <summary>To enable LINQ over a SQLite database</summary>
	/// <typeparam name="T">The type of element in the collection</typeparam>
	public interface IQuery<T> : IEnumerable<T>
	{
		/// <summary>Filters a sequence of values based on a predicate.</summary>
		/// <param name="predExpr">A predicate expression to test each element for a condition.</param>
		/// <returns>Query object</returns>
		IQuery<T> Where(Expression<Func<T, bool>> predExpr);

		/// <summary>Returns a specified number of contiguous elements from the start of a sequence.</summary>
		/// <param name="n">The number of elements to return.</param>
		/// <returns>Query object</returns>
		IQuery<T> Take(int n);

		/// <summary>Bypasses the specified number of elements in a sequence and then returns the remaining elements.</summary>
		/// <param name="n">The number of elements to skip before returning the remaining elements.</param>
		/// <returns>Query object</returns>
		IQuery<T> Skip(int n);

		/// <summary>Returns the element at a specified index in a sequence.</summary>
		/// <param name="index">The index.</param>
		T ElementAt(int index);

		/// <summary>Returns a projection of the specified query object.</summary>
		IQuery<T> Deferred();

		/// <summary>Sorts the elements of a sequence using a specified comparer.</summary>
		IQuery<T> OrderBy<U>(Expression<Func<T, U>> orderExpr);

		/// <summary>Sorts the elements of a sequence in descending order by using a specified comparer.</summary>
		IQuery<T> OrderByDescending<U>(Expression<Func<T, U>> orderExpr);

		/// <summary>Performs a subsequent ordering of the elements in a sequence in ascending order by using a specified comparer.</summary>
		IQuery<T> ThenBy<U>(Expression<Func<T, U>> orderExpr);

		/// <summary>Performs a subsequent ordering of the elements in a sequence in descending order, according to a key.</summary>
		IQuery<T> ThenByDescending<U>(Expression<Func<T, U>> orderExpr);

		/// <summary>Projects each element of the current query object into a new form.</summary>
		/// <typeparam name="TResult">The type of the value returned by selector.</typeparam>
		/// <param name="selector">A transform function to apply to each element.</param>
		/// <returns>A query object whose elements are the result of invoking the transform function on each element</returns>
		IQuery<TResult> Select<TResult>(Expression<Func<T, TResult>> selector);

		/// <summary>Correlates the elements of two sequences based on key equality and groups the results</summary>
		/// <param name="inner">The query object to join to the current query object.</param>
		/// <param name="outerKeySelector">A function to extract the join key from each element of the current sequence.</param>
		/// <param name="innerKeySelector">A function to extract the join key from each element of the inner sequence.</param>
		/// <param name="resultSelector">A function to create a result element from two matching elements.</param>
		IQuery<TResult> Join<TInner, TKey, TResult>(IQuery<TInner> inner, Expression<Func<T, TKey>> outerKeySelector, Expression<Func<TInner, TKey>> innerKeySelector, Expression<Func<T, TInner, TResult>> resultSelector);
	}

	/// <summary>Represent a connection to an SQLite data-base</summary>
	/// <seealso cref="System.IDisposable" />
	public interface ISQLiteConnection : IDisposable
	{
        /// <summary>Begins a new transaction. Call <see cref="Commit()"/> to end the transaction.</summary>
        void BeginTransaction();
        /// <summary>Commits the changes made in the database. <see cref="BeginTransaction"/> must be called before this method.</summary>
        void Commit();
        /// <summary>Rolls back the changes made in the database. <see cref="BeginTransaction"/> must be called before this method.</summary>
        void Rollback();

	    int CreateTable<T>();

        /// <summary>Delete an entity by id number</summary>
	    int Delete<T>(object id);

        /// <summary>Insert an entity into the database</summary>
        int Insert(object entity);

        /// <summary>Select an entity by id number</summary>
        T Find<T>(object id) where T : new();

        /// <summary>Update an entity in the database</summary>
        int Update(object entity);

        /// <summary>Get all entities in the table as a typed enumeration for later use.</summary>
        IEnumerable<T> All<T>() where T : new();

        /// <summary>Create a queriable object for a given table</summary>
        /// <returns>A query object that can be used as an IQuery</returns>
        IQuery<T> Query<T>() where T : new();
    }

    /// <summary>SQLite connection factory contract</summary>
    public interface ISQLiteConnectionFactory
    {
		ISQLiteConnection Create();
    }

    /// <summary>Allow the management of configuration of SQLite connection</summary>
    public interface ISQLiteConnectionProvider
    {
        /// <summary>Get an SQLite connection</summary>
        ISQLiteConnection Connection { get; }
    }
}
