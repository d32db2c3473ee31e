using System.Linq;
using System.Collections;
using System.Collections.Generic;

using UtilsLite.Diagnostics;

namespace UtilsLite.Collections
{
	/// <summary>
	/// <para>Queue of fixed size. When the maximum size is reached and
	/// another item is added to the queue, the oldest item will automatically
	/// be removed.</para>
	/// <para>The items are enumerated from the oldest (first) to the youngest (last).</para>
	/// </summary>
	public class FixedSizeQueue<T> : IEnumerable<T>
	{
		private readonly int m_size;
		private readonly Queue<T> m_innerQueue;

		public FixedSizeQueue( int size )
		{
			Check.That<PreCondition>().WithId( "710102000217" ).IsTrue( size > 0 );

			m_size = size;
			m_innerQueue = new Queue<T>( size );
		}

		/// <summary>
		/// Clears the queue.
		/// </summary>
		public void Clear()
		{
			lock ( m_innerQueue )
			{
				m_innerQueue.Clear();
			}
		}

		/// <summary>
		/// <para>Enqueues the provided <paramref name="item"/>. When the count is higher than the size,
		/// the oldest item is automatically evicted.</para>
		/// </summary>
		/// <exception cref="ViolatedPreConditionException"/>
		public void Enqueue( T item )
		{
			lock ( m_innerQueue )
			{
				Check.That<PreCondition>().WithId( "710102000218" ).IsNotNull( item );

				m_innerQueue.Enqueue( item );
				if ( m_innerQueue.Count > m_size )
					m_innerQueue.Dequeue();
			}
		}

		/// <summary>
		/// Returns the queue as a <see cref="List{T}"/>. The items are sorted from the oldest one
		/// to the youngest one.
		/// </summary>
		/// <returns></returns>
		public List<T> ToList()
		{
			lock ( m_innerQueue )
			{
				return new List<T>( m_innerQueue );
			}
		}

		/// <summary>
		/// Gets the item that was queued the last. If no item are present, the default value for the item is returned (ie: null for a reference type).
		/// </summary>
		/// <returns></returns>
		public T TryGetLast()
		{
			lock ( m_innerQueue )
			{
				if ( m_innerQueue.Count == 0 )
					return default( T );
				return m_innerQueue.Last();
			}
		}

		/// <summary>
		/// Returns an enumerator that iterates through the collection.
		/// </summary>
		/// <returns>
		/// A <see cref="T:System.Collections.Generic.IEnumerator`1"/> that can be used to iterate through the collection.
		/// </returns>
		public IEnumerator<T> GetEnumerator()
		{
			return m_innerQueue.GetEnumerator();
		}

		/// <summary>
		/// Returns an enumerator that iterates through a collection.
		/// </summary>
		/// <returns>
		/// An <see cref="T:System.Collections.IEnumerator"/> object that can be used to iterate through the collection.
		/// </returns>
		IEnumerator IEnumerable.GetEnumerator()
		{
			return m_innerQueue.GetEnumerator();
		}
	}
}
