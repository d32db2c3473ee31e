using System;
using System.Collections.Generic;
using System.Linq;

namespace UtilsLite.Diagnostics
{
	/// <summary>
	/// The fluent checker returned by <see cref="Check.That{TCondition}"/>: every method returns the checker again,
	/// so checks chain; <see cref="WithId"/> sets the id the following checks report when they fail.
	/// </summary>
	public sealed class Checker
	{
		private readonly Condition m_condition;
		private string m_id;

		internal Checker( Condition condition )
		{
			m_condition = condition;
		}

		public Checker WithId( string id )
		{
			m_id = id;
			return this;
		}

		public Checker IsTrue( bool condition, string message = null )
		{
			if ( !condition )
				_Fail( message );
			return this;
		}

		public Checker IsTrue<T>( T target, Func<T, bool> predicate, string message )
		{
			if ( !predicate( target ) )
				_Fail( message );
			return this;
		}

		public Checker IsNotNull<T>( T value, string message = null )
		{
			if ( value == null )
				_Fail( message ?? "Unexpected null reference" );
			return this;
		}

		public Checker IsNotNullOrEmpty( string value, bool trim = false, string errorMsg = null )
		{
			if ( value == null || ( trim ? value.Trim() : value ).Length == 0 )
				_Fail( errorMsg ?? "Unexpected null or empty string" );
			return this;
		}

		public Checker IsNotNullOrEmpty<T>( IEnumerable<T> values )
		{
			if ( values == null || !values.Any() )
				_Fail( "Unexpected null or empty collection" );
			return this;
		}

		private void _Fail( string message )
		{
			var exception = m_condition._CreateException( m_id, message );
			Check._NotifyFailed( exception );
			throw exception;
		}
	}
}
