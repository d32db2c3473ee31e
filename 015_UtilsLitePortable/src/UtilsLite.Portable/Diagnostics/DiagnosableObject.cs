namespace UtilsLite.Diagnostics
{
	/// <summary>
	/// Base of the classes that log and manage exceptions under their own name
	/// (<c>Logger.WriteInfo(...)</c> and <c>ExceptionManager.Manage(...)</c> inside them go through these proxies).
	/// </summary>
	public abstract class DiagnosableObject
	{
		private LoggerProxy m_logger;
		private ExceptionManagerProxy m_exceptionManager;

		public LoggerProxy Logger
		{
			get
			{
				return m_logger ?? ( m_logger = new LoggerProxy( GetType() ) );
			}
		}

		public ExceptionManagerProxy ExceptionManager
		{
			get
			{
				return m_exceptionManager ?? ( m_exceptionManager = new ExceptionManagerProxy( GetType() ) );
			}
		}
	}
}
