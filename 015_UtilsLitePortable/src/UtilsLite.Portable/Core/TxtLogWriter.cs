using System;

using UtilsLite.Diagnostics;
using UtilsLite.IO;

namespace UtilsLite
{
	/// <summary>
	/// Writes the log entries, one a line, to a text file through an <see cref="ITxtFileAppender"/>.
	/// </summary>
	public class TxtLogWriter : ILogWriter
	{
		private readonly ITxtFileAppender m_appender;

		public TxtLogWriter( ITxtFileAppender appender )
		{
			Check.That<PreCondition>().WithId( "261210180401" ).IsNotNull( appender );
			m_appender = appender;
		}

		public void Write( LogContext context )
		{
			lock ( m_appender )
			{
				m_appender.WriteLine( context.ToString() );
				m_appender.Flush();
			}
		}

		/// <summary>Writes an info entry here only (not to the other sinks of the <see cref="Logger"/>).</summary>
		public void WriteInfo( string message, Type source )
		{
			Write( new LogContext( eLoggingLevel.Info, message, source ) );
		}

		/// <summary>Closes the current file: the next entry starts a new one.</summary>
		public void ForceNewFileCreation()
		{
			lock ( m_appender )
				m_appender.ForceNewFileCreation();
		}
	}
}
