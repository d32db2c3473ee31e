using System;

using UtilsLite.Diagnostics;

namespace UtilsLite
{
	/// <summary>
	/// A value that may be missing: <see cref="None"/> or <see cref="Some"/>(value), where a null value is missing too.
	/// </summary>
	public sealed class Option<T>
	{
		private static readonly Option<T> ms_none = new Option<T>( false, default( T ) );

		private readonly bool m_isDefined;
		private readonly T m_value;

		private Option( bool isDefined, T value )
		{
			m_isDefined = isDefined;
			m_value = value;
		}

		public static Option<T> None
		{
			get
			{
				return ms_none;
			}
		}

		/// <summary>The value as an option: <see cref="None"/> when it is null.</summary>
		public static Option<T> Some( T value )
		{
			return value == null ? ms_none : new Option<T>( true, value );
		}

		public bool IsDefined
		{
			get
			{
				return m_isDefined;
			}
		}

		public T Value
		{
			get
			{
				Check.That<PreCondition>().WithId( "261210174501" ).IsTrue( m_isDefined, "Option has no value" );
				return m_value;
			}
		}

		/// <summary>
		/// This option if it has a value, otherwise the one <paramref name="alternative"/> gives.
		/// </summary>
		public Option<T> OrElse( Func<Option<T>> alternative )
		{
			return m_isDefined ? this : alternative();
		}

		public static implicit operator Option<T>( T value )
		{
			return Some( value );
		}
	}
}
