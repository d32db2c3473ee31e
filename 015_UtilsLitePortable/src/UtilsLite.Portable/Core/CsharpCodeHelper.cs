using System;
using System.Collections.Generic;

using UtilsLite.Diagnostics;

namespace UtilsLite
{
	/// <summary>
	/// Writes C# source lines into a collection, indented by the open scopes (4 spaces a level, braces on the header line).
	/// The Begin* methods return the scope to dispose: it closes the brace.
	/// </summary>
	public class CsharpCodeHelper
	{
		private const string k_indent = "    ";

		private readonly ICollection<string> m_output;
		private int m_level;

		public CsharpCodeHelper( ICollection<string> output )
		{
			Check.That<PreCondition>().WithId( "261210180201" ).IsNotNull( output );
			m_output = output;
		}

		/// <summary>The lines written so far; lines added here directly are not indented.</summary>
		public ICollection<string> Output
		{
			get
			{
				return m_output;
			}
		}

		public void WriteLine( string line )
		{
			var indent = string.Empty;
			for ( var i = 0; i < m_level; i++ )
				indent += k_indent;
			m_output.Add( string.IsNullOrEmpty( line ) ? string.Empty : indent + line );
		}

		/// <summary>Writes "<paramref name="header"/> {" and, when disposed, "}" ("};" if <paramref name="endsWithSemicolon"/>).</summary>
		public IDisposable BeginScope( string header, bool endsWithSemicolon = false )
		{
			WriteLine( string.IsNullOrEmpty( header ) ? "{" : header + " {" );
			m_level++;
			return new Scope( () =>
			{
				m_level--;
				WriteLine( endsWithSemicolon ? "};" : "}" );
			} );
		}

		public IDisposable BeginNamespace( string name )
		{
			return BeginScope( "namespace " + name );
		}

		/// <summary>A public static class (partial if <paramref name="isPartial"/>).</summary>
		public IDisposable BeginClass( string name, bool isPartial = false )
		{
			return BeginScope( ( isPartial ? "public static partial class " : "public static class " ) + name );
		}

		/// <summary>Indents the following lines by <paramref name="levels"/> more levels until disposed.</summary>
		public IDisposable Indent( int levels )
		{
			m_level += levels;
			return new Scope( () => m_level -= levels );
		}

		#region SCOPE
		private sealed class Scope : IDisposable
		{
			private Action m_onDispose;

			public Scope( Action onDispose )
			{
				m_onDispose = onDispose;
			}

			public void Dispose()
			{
				var onDispose = m_onDispose;
				m_onDispose = null;
				if ( onDispose != null )
					onDispose();
			}
		}
		#endregion
	}
}
