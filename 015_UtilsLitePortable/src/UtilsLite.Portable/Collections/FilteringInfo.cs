using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

using UtilsLite.Diagnostics;
using UtilsLite.Extensions;
using UtilsLite.Reflection;

namespace UtilsLite.Collections
{
	public class FilteringInfo
	{
		private static int ms_minStringLength;

		public static int MinStringLength
		{
			get
			{
				return ms_minStringLength <= 0 ? 1 : ms_minStringLength;
			}
			set
			{
				ms_minStringLength = value;
			}
		}
	}

	public class FilteringInfo<TModel> : FilteringInfo
	{
		private readonly string m_propertyName;
		private readonly object m_value;

		/// <exception cref="ViolatedPreConditionException">
		///		<para>The 180225170637 check id occurs if <paramref name="propertyName"/> is null or empty after trimming.</para>
		/// </exception>
		public FilteringInfo( string propertyName, object value )
		{

			Check.That<PreCondition>().WithId( "180225170637" ).IsNotNullOrEmpty( propertyName, trim: true );

			m_propertyName = propertyName;
			m_value = value;
		}

		public Type ModelType
		{
			get
			{
				return typeof( TModel );
			}
		}

		public bool IsProperty<TResult>( Expression<Func<TModel, TResult>> expression )
		{
			var pName = ReflectionHelper.PropertyPath( Null.OfType<TModel>(), expression );
			pName = pName.Replace( ".", "_" );
			return pName.CaseInsensitiveEquals( this.PropertyName );
		}


		/// <summary>
		/// Applies the filtering criteria depending on the predicate provided.
		/// </summary>
		/// <typeparam name="TResult"></typeparam>
		/// <param name="query"></param>
		/// <param name="property"></param>
		/// <param name="predicate"></param>
		/// <param name="condition">
		/// <para>The condition to filter on</para>
		/// <para>If this parameter is null, the default logic will be applied. For strings, the
		/// filtering <paramref name="predicate"/> will be applied only if the string is not empty. For other types, the
		/// filtering <paramref name="predicate"/> will be to apply in every cases.</para>
		/// </param>
		/// <returns></returns>
		public IQueryable<TModel> Apply<TResult>( IQueryable<TModel> query, Expression<Func<TModel, TResult>> property,
			Expression<Func<TModel, bool>> predicate, Func<object, bool> condition = null )
		{
			if ( !IsProperty( property ) )
				return query;

			if ( condition != null )
			{
				if ( condition( this.Value ) )
					query = query.Where( predicate );
			}
			else
			{
				if ( typeof( TResult ) == typeof( string ) )
				{
					if ( Value != null && Value.ToString().Trim().Length >= FilteringInfo.MinStringLength )
						query = query.Where( predicate );
				}
				else
				{
					//
					// assuming that the Value is primitive or a simple type
					query = query.Where( predicate );
				}
			}

			return query;
		}

		/// <summary>
		/// The property name of the <see cref="ModelType"/>.
		/// </summary>
		/// <value></value>
		public string PropertyName
		{
			get
			{
				return m_propertyName;
			}
		}

		/// <summary>
		/// The criteria value of <see cref="PropertyName"/>
		/// </summary>
		/// <value></value>
		public object Value
		{
			get
			{
				return m_value;
			}
		}

		/// <summary>
		/// ToString the <see cref="Value"/> of this instance.
		/// </summary>
		/// <returns></returns>
		public string ValueAsString()
		{
			if ( m_value == null )
				return String.Empty;

			var enumerable = m_value as IEnumerable<string>;
			if ( enumerable != null )
				return enumerable.ToCommaSeparatedString();
			return m_value.ToString().Trim();
		}

		/// <summary>
		/// Utility method that checks that the type isn't an enumerable
		/// type and returns the cast enumerable if it is.
		/// </summary>
		/// <returns></returns>
		public IEnumerable<string> ValueAsEnumerable()
		{
			var enumerable = m_value as IEnumerable<string>;
			if ( enumerable != null )
				return enumerable;
			return null;
		}

		/// <summary>
		/// Utility method that checks that the type isn't an enumerable
		/// type and returns the cast enumerable if it is.
		/// </summary>
		/// <returns></returns>
		public IEnumerable<T> ValueAsEnumerable<T>()
		{
			var enumerable = m_value as IEnumerable<T>;
			if ( enumerable != null )
				return enumerable;
			return null;
		}

		public FilteringInfo<TOther> ChangeType<TOther>( IEnumerable<TOther> enumerable )
		{
			return new FilteringInfo<TOther>( m_propertyName, m_value );
		}
	}

	/// <summary>
	/// Builder for a <see cref="FilteringInfo{TModel}"/>.
	/// </summary>
	/// <remarks>
	/// Nested property are defined using the '_' in lieu of a '.'.
	/// </remarks>
	public class FilteringInfoBuilder
	{
		public static FilteringInfoBuilder<TModel> WithModel<TModel>()
		{
			return new FilteringInfoBuilder<TModel>();
		}
	}

	public class FilteringInfoBuilder<TModel>
	{
		private readonly List<FilteringInfo<TModel>> m_list = new List<FilteringInfo<TModel>>();

		public FilteringInfoBuilder<TModel> Clear()
		{
			m_list.Clear();
			return this;
		}

		public FilteringInfoBuilder<TModel> Append<TResult>( Expression<Func<TModel, TResult>> expression, TResult value )
		{
			var pName = ReflectionHelper.PropertyPath( default( TModel ), expression );
			pName = pName.Replace( ".", "_" );
			m_list.Add( new FilteringInfo<TModel>( pName, value ) );
			return this;
		}

		public IList<FilteringInfo<TModel>> ToList()
		{
			return m_list.ToArray();
		}
	}
}
