using System;
using System.Linq;
using System.Collections.Generic;

using UtilsLite.Diagnostics;
using UtilsLite.Diagnostics.Aspects;
using UtilsLite.Extensions;

namespace UtilsLite.Collections
{
	// From an idea of "Hooking Up With Many-to-One Relationships", msdn
	// http://msdn.microsoft.com/fr-fr/magazine/cc700340(en-us).aspx#hookem
	// https://msdn.microsoft.com/en-us/library/ee817667.aspx

	/// <summary>
	/// This <see cref="FixupCollection{TMany, TOne}"/> class implements a many-to-one collection. For exemple, a person
	/// could have many addresses. The many side is <see cref="FixupCollection{TMany, TOne}"/> and the
	/// collection is build from the one perspective. The can-be-null property is the one site of the relation.
	/// </summary>
	/// <typeparam name="TMany">
	/// The type of the collection. For exemple, the person could have a collection of daughter instances.
	/// </typeparam>
	/// <typeparam name="TOne">
	/// The side of the relationship. For exemple, the daughter could have a can-be-null parent instance.
	/// </typeparam>
	/// <remarks>
	/// <para>Please see :</para>
	/// <para>Hooking Up With Many-to-One Relationships, msdn</para>
	/// <para>http://msdn.microsoft.com/fr-fr/magazine/cc700340(en-us).aspx#hookem</para>
	/// </remarks>
	public class FixupCollection<TMany, TOne> : ICollection<TMany> where TOne : class where TMany : class
	{
		private readonly TOne m_oneSide;
		private readonly Func<TOne, ICollection<TMany>> m_getManyProp;
		private readonly Func<TMany, TOne> m_getOneProp;
		private readonly Action<TMany, TOne> m_setOneProp;

		public FixupCollection( TOne oneSide,
							Func<TOne, ICollection<TMany>> getManyProp,
							Func<TMany, TOne> getOneProp,
							Action<TMany, TOne> setOneProp )
		{
			Check.That<PreCondition>().WithId( "710102000219" ).IsNotNull( oneSide );
			Check.That<PreCondition>().WithId( "710102000220" ).IsNotNull( getManyProp );
			Check.That<PreCondition>().WithId( "710102000221" ).IsNotNull( getOneProp );
			Check.That<PreCondition>().WithId( "710102000222" ).IsNotNull( setOneProp );

			m_oneSide = oneSide;
			m_getManyProp = getManyProp;
			m_getOneProp = getOneProp;
			m_setOneProp = setOneProp;
		}

		/// <summary>
		/// Read through the getter on every access rather than cached, so each operation acts on
		/// whatever collection the one side currently exposes.
		/// </summary>
		private ICollection<TMany> _WrappedCollection
		{
			get
			{
				return m_getManyProp( m_oneSide );
			}
		}

		public IEnumerator<TMany> GetEnumerator()
		{
			return _WrappedCollection.GetEnumerator();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		public void Add( TMany item )
		{
			//
			// If the item alreadt belongs to another parent,
			// terminate that relationship
			var otherParent = m_getOneProp( item );
			// An item already owned by this same one side is also removed and re-added, which
			// moves it to the end of an ordered collection.
			if ( otherParent != null )
				m_getManyProp( otherParent ).Remove( item );
			_WrappedCollection.Add( item );

			//
			// Each child must point back to its parent
			m_setOneProp( item, m_oneSide );
		}

		public void Clear()
		{
			// Take a snapshot first, because Remove changes the wrapped collection and enumerating
			// it live would throw for standard collections.
			_WrappedCollection.ToArray().Each( x =>
				{
					Remove( x );
				} );
		}

		public bool Contains( TMany item )
		{
			return _WrappedCollection.Contains( item );
		}

		public void CopyTo( TMany[] array, int arrayIndex )
		{
			_WrappedCollection.CopyTo( array, arrayIndex );
		}

		public bool Remove( TMany item )
		{
			var parent = m_getOneProp( item );
			// Clear the back-pointer only when it points here, so an item owned by another one
			// side keeps its parent. The return value still reports whether the wrapped collection
			// held the item.
			if ( m_oneSide.Equals( parent ) )
				m_setOneProp( item, null );

			return _WrappedCollection.Remove( item );
		}

		public int Count
		{
			get
			{
				return _WrappedCollection.Count;
			}
		}

		public bool IsReadOnly
		{
			get
			{
				return _WrappedCollection.IsReadOnly;
			}
		}
	}
}
