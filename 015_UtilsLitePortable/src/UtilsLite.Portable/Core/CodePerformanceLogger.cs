using System;

using UtilsLite.Diagnostics;

namespace UtilsLite
{
	/// <summary>
	/// Measures a block of code: <c>using (CodePerformanceLogger.Create("name")) { ... }</c> writes
	/// "name: N ms" at debug level when the block ends.
	/// </summary>
	public class CodePerformanceLogger : IDisposable
	{
		private readonly LoggerProxy m_logger;
		private readonly string m_name;
		private readonly System.Diagnostics.Stopwatch m_stopwatch;
		private bool m_disposed;

		public CodePerformanceLogger( LoggerProxy logger, string name )
		{
			Check.That<PreCondition>().WithId( "261210175101" ).IsNotNull( logger );

			m_logger = logger;
			m_name = name;
			m_stopwatch = System.Diagnostics.Stopwatch.StartNew();
		}

		public static CodePerformanceLogger Create( string name )
		{
			return new CodePerformanceLogger( Logger.Instance, name );
		}

		public void Dispose()
		{
			if ( m_disposed )
				return;
			m_disposed = true;
			m_stopwatch.Stop();
			m_logger.WriteDebug( string.Format( "{0}: {1} ms", m_name, m_stopwatch.ElapsedMilliseconds ) );
		}
	}
}
