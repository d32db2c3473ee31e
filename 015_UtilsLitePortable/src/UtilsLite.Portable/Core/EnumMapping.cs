using System;
using System.Collections.Generic;
using System.Linq;

using UtilsLite.Diagnostics;

namespace UtilsLite
{
	/// <summary>
	/// Maps the literals of <typeparamref name="TSource"/> to those of <typeparamref name="TDest"/>: by equal name,
	/// except the destination literals passed to <see cref="Ignore"/>, plus the pairs made with <see cref="Pair"/>.
	/// </summary>
	public class EnumMapping<TSource, TDest> : IEnumMapping
		where TSource : struct, IComparable, IFormattable
		where TDest : struct, IComparable, IFormattable
	{
		private readonly object m_locker = new object();
		private readonly HashSet<string> m_ignored = new HashSet<string>();
		private readonly Dictionary<string, string> m_pairs = new Dictionary<string, string>();

		public Type Source
		{
			get
			{
				return typeof( TSource );
			}
		}

		public Type Destination
		{
			get
			{
				return typeof( TDest );
			}
		}

		/// <summary>The destination literal is not mapped by name.</summary>
		public EnumMapping<TSource, TDest> Ignore( TDest destination )
		{
			lock ( m_locker )
				m_ignored.Add( destination.ToString() );
			return this;
		}

		/// <summary>Starts a pair: <c>.Pair(destination).With(source)</c>.</summary>
		public PairBuilder Pair( TDest destination )
		{
			return new PairBuilder( this, destination );
		}

		public string LiteralFor( string sourceLiteral )
		{
			lock ( m_locker )
			{
				string destination;
				if ( m_pairs.TryGetValue( sourceLiteral, out destination ) )
					return destination;
				var destinationNames = Enum.GetNames( typeof( TDest ) );
				if ( !m_ignored.Contains( sourceLiteral ) && destinationNames.Contains( sourceLiteral ) )
					return sourceLiteral;
				// a value with several names (ToString gives any of them) maps by the name the destination has
				object value;
				if ( !Enum.TryParse( typeof( TSource ), sourceLiteral, out value ) )
					return null;
				return Enum.GetNames( typeof( TSource ) )
					.Where( x => x != sourceLiteral && Equals( Enum.Parse( typeof( TSource ), x ), value ) )
					.FirstOrDefault( x => !m_ignored.Contains( x ) && destinationNames.Contains( x ) );
			}
		}

		public IEnumerable<string> MissingMappings()
		{
			lock ( m_locker )
				return Enum.GetNames( typeof( TSource ) ).Where( x => !m_ignored.Contains( x ) && LiteralFor( x ) == null ).ToArray();
		}

		#region PAIR BUILDER
		public sealed class PairBuilder
		{
			private readonly EnumMapping<TSource, TDest> m_mapping;
			private readonly TDest m_destination;

			internal PairBuilder( EnumMapping<TSource, TDest> mapping, TDest destination )
			{
				m_mapping = mapping;
				m_destination = destination;
			}

			public EnumMapping<TSource, TDest> With( TSource source )
			{
				lock ( m_mapping.m_locker )
				{
					Check.That<PreCondition>().WithId( "261210180101" ).IsTrue( !m_mapping.m_pairs.ContainsKey( source.ToString() ), "Source already paired: " + source );
					m_mapping.m_pairs.Add( source.ToString(), m_destination.ToString() );
				}
				return m_mapping;
			}
		}
		#endregion
	}
}
