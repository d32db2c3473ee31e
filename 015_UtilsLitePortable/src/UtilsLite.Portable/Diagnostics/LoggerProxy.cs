using System;

namespace UtilsLite.Diagnostics
{
	/// <summary>
	/// Writes to the <see cref="Logger"/> on behalf of one class, whose name the entries carry.
	/// </summary>
	public class LoggerProxy
	{
		private readonly Type m_source;

		public LoggerProxy( Type source )
		{
			m_source = source;
		}

		public LoggerProxy( object owner )
			: this( owner == null ? null : owner.GetType() )
		{
		}

		public void WriteDebug( string message )
		{
			Logger._Write( new LogContext( eLoggingLevel.Debug, message, m_source ) );
		}

		public void WriteInfo( string message )
		{
			Logger._Write( new LogContext( eLoggingLevel.Info, message, m_source ) );
		}

		public void WriteWarning( string message )
		{
			Logger._Write( new LogContext( eLoggingLevel.Warning, message, m_source ) );
		}

		public void WriteError( string message )
		{
			Logger._Write( new LogContext( eLoggingLevel.Error, message, m_source ) );
		}
	}
}
