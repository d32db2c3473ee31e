using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using UtilsLite.Extensions;

namespace UtilsLite.Diagnostics
{
	/// <summary>
	/// The base class for exception thrown because one of the condition is not fulfilled in <see cref="UtilsLite.Diagnostics.Check"/> class.
	/// </summary>
	public abstract class DiagnosticException : Exception
	{
		private string m_checkId;
		private static readonly Dictionary<Type, string> ms_msgMap = new Dictionary<Type, string>(4);
		static DiagnosticException()
		{
			_AddMsg<ViolatedPreConditionException>( "Violated Precondition" );
			_AddMsg<ViolatedPostConditionException>( "Violated Postcondition" );
			_AddMsg<ViolatedAssertionException>( "Violated Assertion" );
			_AddMsg<ViolatedInvariantException>( "Violated Invariant" );
		}

		private static void _AddMsg<T>( string msg )
			where T : DiagnosticException
		{
			ms_msgMap.Add( typeof( T ), msg );
		}

		protected static string _MessageFor<T>( string checkId, string userMessage )
			 where T : DiagnosticException
		{
			var b = new StringBuilder();
			b.Append( ms_msgMap[typeof( T )] );
			if ( !checkId.IsNullOrBlank() )
			{
				b.Append( " (CheckId: " );
				b.Append( checkId.Trim() );
				b.Append( ")" );
			}
			if ( !string.IsNullOrEmpty( userMessage ) )
			{
				b.Append( ": " );
				b.Append( userMessage );
			}
			return b.ToString();
		}

		protected DiagnosticException( string checkId, string msg )
			: base( msg )
		{
			m_checkId = checkId;
		}

		/// <summary>
		/// The Id of the check the produced the exception.
		/// </summary>
		/// <value></value>
		public string CheckId
		{
			get
			{
				return m_checkId;
			}
		}
	}

	/// <summary>
	/// The exception thrown by pre-condition check failure.
	/// </summary>
	public class ViolatedPreConditionException : DiagnosticException
	{
		internal ViolatedPreConditionException( string checkId, string msg )
			: base( checkId, _MessageFor<ViolatedPreConditionException>( checkId, msg ) )
		{
		}
	}

	/// <summary>
	/// The exception thrown by invariant check failure.
	/// </summary>
	public class ViolatedInvariantException : DiagnosticException
	{
		internal ViolatedInvariantException( string checkId, string msg )
			: base( checkId, _MessageFor<ViolatedInvariantException>( checkId, msg ) )
		{
		}
	}

	/// <summary>
	/// The exception thrown by post-condition check failure.
	/// </summary>
	public class ViolatedPostConditionException : DiagnosticException
	{
		internal ViolatedPostConditionException( string checkId, string msg )
			: base( checkId, _MessageFor<ViolatedPostConditionException>( checkId, msg ) )
		{
		}
	}

	/// <summary>
	/// The exception thrown by assertion check failure.
	/// </summary>
	public class ViolatedAssertionException : DiagnosticException
	{
		internal ViolatedAssertionException( string checkId, string msg )
			: base( checkId, _MessageFor<ViolatedAssertionException>( checkId, msg ) )
		{
		}
	}
}
