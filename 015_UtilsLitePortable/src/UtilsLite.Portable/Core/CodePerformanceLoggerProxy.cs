using System;

using UtilsLite.Diagnostics;

namespace UtilsLite
{
	/// <summary>
	/// Creates <see cref="CodePerformanceLogger"/>s on behalf of one class, whose name their entries carry.
	/// </summary>
	public class CodePerformanceLoggerProxy
	{
		private readonly LoggerProxy m_logger;

		public CodePerformanceLoggerProxy( Type source )
		{
			m_logger = new LoggerProxy( source );
		}

		public CodePerformanceLogger Create( string name )
		{
			return new CodePerformanceLogger( m_logger, name );
		}
	}
}
