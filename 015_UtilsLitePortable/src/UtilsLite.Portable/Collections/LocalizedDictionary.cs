using System;
using System.Linq;
using System.Collections.Generic;
using System.Globalization;

using UtilsLite.Diagnostics;

namespace UtilsLite.Collections
{
	/// <summary>
	/// Dictionary oriented for globalization and localization. It was designed to minimized memory footprint / cost.
	/// </summary>
	public class LocalizedDictionary<TKey, TValue> : FreezableObj
	{
		/// <summary>
		/// The builder interface for <see cref="LocalizedDictionary{TKey, TValue}"/>.
		/// </summary>
		public class Builder
		{
			private CultureInfo m_culture;
			private LocalizedDictionary<TKey, TValue> m_dict = new LocalizedDictionary<TKey, TValue>();

			private Builder()
			{
			}

			/// <summary>
			/// Creates a new instance of the <see cref="LocalizedDictionary{TKey, TValue}.Builder"/> class
			/// using the provided <paramref name="culture"/>.
			/// </summary>
			/// <param name="culture">The culture for some successive calls to this builder.</param>
			/// <returns></returns>
			/// <exception cref="ViolatedPreConditionException">Violated precondition 151111151314 check if the parameter is null.</exception>
			public static Builder New( System.Globalization.CultureInfo culture )
			{
				return new Builder().WithCulture( culture );
			}

			/// <summary>
			/// Sets the culture <see cref="Builder"/> using the provided <paramref name="culture"/>.
			/// </summary>
			/// <param name="culture">The culture for this dictionary.</param>
			/// <returns></returns>
			/// <exception cref="ViolatedPreConditionException">Violated precondition 151111151314 check if the parameter is null.</exception>
			public Builder WithCulture( System.Globalization.CultureInfo culture )
			{
				Check.That<PreCondition>().WithId( "151111151314" ).IsNotNull( culture );
				m_culture = culture;
				return this;
			}

			public CultureInfo Culture
			{
				get
				{
					return m_culture;
				}
			}

			/// <summary>
			/// Clears the current <see cref="LocalizedDictionary{TKey, TValue}"/> being constructed to a new one.
			/// </summary>
			/// <returns></returns>
			public Builder Clear()
			{
				m_dict = new LocalizedDictionary<TKey, TValue>();
				return this;
			}

			/// <summary>
			/// Adds or replace the value.
			/// </summary>
			/// <returns></returns>
			public Builder AddOrReplace( TKey key, TValue value )
			{
				m_dict.AddOrReplace( key, value, m_culture );
				return this;
			}

			public LocalizedDictionary<TKey, TValue> Dictionary
			{
				get
				{
					return m_dict;
				}
			}
		}

		/// <summary>
		/// The key for the <see cref="LocalizedDictionary{TKey, TValue}"/>.
		/// </summary>
		protected class DictKey
		{
			private readonly CultureInfo m_culture;
			private readonly TKey m_key;

			public DictKey( CultureInfo culture, TKey key )
			{
				Check.That<PreCondition>()
					.WithId( "151111121317" ).IsNotNull( culture )
					.WithId( "151111121334" ).IsNotNull( key );

				m_culture = culture;
				m_key = key;
			}

			public CultureInfo Culture
			{
				get
				{
					return m_culture;
				}
			}

			public TKey Key
			{
				get
				{
					return m_key;
				}
			}

			public override bool Equals( object obj )
			{
				var l = obj as DictKey;
				if ( l == null )
					return false;

				if ( !m_culture.Name.Equals( l.m_culture.Name ) )
					return false;

				if ( !EqualityComparer<TKey>.Default.Equals( m_key, l.m_key ) )
					return false;

				return true;
			}

			public override int GetHashCode()
			{
				var a = m_culture.Name.GetHashCode();
				var b = m_key.GetHashCode();
				return ( a * 397 ) ^ b;
			}
		}

		/// <summary>
		/// Returns a Dictionary from this instance. It will
		/// not contains the <see cref="CultureInfo.InvariantCulture"/> or
		/// any neutral culture.
		/// </summary>
		/// <returns></returns>
		public Dictionary<TKey, TValue> ToDictionary( CultureInfo culture )
		{
			Check.That<PreCondition>().WithId( "151111150849" ).IsNotNull( culture );

			//
			// PERF: THIS IS SLOW, BUT WE DON'T CARE BECAUSE THIS IS JUST FOR
			// THE SETUP
			Dictionary<TKey, TValue> res = new Dictionary<TKey, TValue>();
			foreach ( var cultureKey in m_dict.Keys.Where( x => x.Culture.Equals( culture ) ) )
			{
				res.Add( cultureKey.Key, m_dict[cultureKey] );
			}
			return res;
		}

		private readonly Dictionary<DictKey, TValue> m_dict = new Dictionary<DictKey, TValue>();

		/// <summary>
		/// Adds or replaces a value for the provided key and culture.
		/// </summary>
		public void AddOrReplace( TKey key, TValue value, System.Globalization.CultureInfo culture )
		{
			_CheckNotFrozen();
			m_dict[new DictKey( culture, key )] = value;
		}

		/// <summary>
		/// Gets the value for the specified culture and falling back to 
		/// a parent culture if not found. If not found, the value returned is the default() of <see cref="TValue"/>
		/// </summary>
		public TValue GetOrDefault( TKey key, CultureInfo culture )
		{
			return GetOrDefault( key, default( TValue ), culture );
		}

		/// <summary>
		/// Gets the value for the specified culture and falling back to 
		/// a parent culture if not found. If not found, the value returned is the <paramref name="defaultValue"/>
		/// </summary>
		public TValue GetOrDefault( TKey key, TValue defaultValue, CultureInfo culture )
		{
			var ci = culture;
			while ( true )
			{
				TValue val;
				if ( m_dict.TryGetValue( new DictKey( ci, key ), out val ) )
					return val;

				// Continue with parent culture
				if ( ci.Name == CultureInfo.InvariantCulture.Name )
					break;
				ci = ci.Parent;
			}

			// If still not found, return default value
			return defaultValue;
		}
	}
}
