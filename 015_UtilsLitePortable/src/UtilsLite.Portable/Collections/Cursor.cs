using System;
using System.Linq;
using System.Collections.Generic;

using UtilsLite.Diagnostics;

namespace UtilsLite.Collections
{
	/// <summary>
	/// A <see cref="Cursor{T}"/> is an object that traverses (enumerates) a collection.
	/// </summary>
	/// <typeparam name="T">The type contained in the collection</typeparam>
	public class Cursor<T>
	{
		private readonly IEnumerable<T> m_enumerable;
		private int m_count;
		private int m_position;

		public Cursor( IEnumerable<T> enumerable )
		{
			Check.That<PreCondition>().WithId( "710102000214" ).IsNotNull( enumerable );

			m_enumerable = enumerable;
			m_count = enumerable.Count();
		}

		/// <summary>
		/// Gets the position of the cursor.
		/// </summary>
		/// <value></value>
		public int Position
		{
			get
			{
				return m_position;
			}
		}

		/// <summary>
		/// Gets the count of items.
		/// </summary>
		/// <value></value>
		public int Count
		{
			get
			{
				return m_count;
			}
		}

		/// <summary>
		/// Resets the cursor to the initial state and resynchronize with contained items.
		/// </summary>
		public void Reset()
		{
			m_position = 0;
			m_count = m_enumerable.Count();
		}

		/// <summary>
		/// Does the next item exist?
		/// </summary>
		/// <value></value>
		public bool HasNext
		{
			get
			{
				return m_position < m_count;
			}
		}

		/// <summary>
		/// Gets the next item of the cursor
		/// 
		/// </summary>
		/// <exception cref="ViolatedPreConditionException">The 710102000216 check id occurs if <see cref="HasNext"/> is false.</exception>
		/// <returns></returns>
		public T Next()
		{
			return Next( 1 ).First();
		}

		/// <summary>
		/// Gets the next items of the cursor.
		/// </summary>
		/// <param name="itemCount">The desired item count.</param>
		/// <exception cref="ViolatedPreConditionException">
		///		<para>The 710102000215 check id occurs if <paramref name="itemCount"/> is negative or 0.</para>
		///		<para>The 710102000216 check id occurs if <see cref="HasNext"/> is false.</para>
		/// </exception>
		/// <returns></returns>
		public IEnumerable<T> Next( int itemCount )
		{
			Check.That<PreCondition>().WithId( "710102000215" ).IsTrue( itemCount > 0 );
			Check.That<PreCondition>().WithId( "710102000216" ).IsTrue( this, x => x.HasNext, "x.HasNext" );

			var collection = m_enumerable.Skip( m_position ).Take( itemCount );

			m_position += itemCount;
			return collection;
		}

		/// <summary>
		/// Gets the remainder items of the cursor.
		/// </summary>
		/// <returns></returns>
		public IEnumerable<T> Remainder()
		{
			var res = m_enumerable.Skip( m_position ); // Take all remainder
			m_position = m_count;
			return res;
		}
	}
}
