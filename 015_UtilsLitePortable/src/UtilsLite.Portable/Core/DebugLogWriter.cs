namespace UtilsLite
{
	/// <summary>
	/// Writes the log entries to the debugger's output.
	/// </summary>
	public class DebugLogWriter : ILogWriter
	{
		public void Write( LogContext context )
		{
			System.Diagnostics.Debug.WriteLine( context.ToString() );
		}
	}
}
