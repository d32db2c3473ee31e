using System;
using System.Threading.Tasks;

namespace UtilsLite.Diagnostics
{
	/// <summary>
	/// Where the code hands the exceptions it catches: they are logged (with their kind) unless a policy says otherwise.
	/// </summary>
	public static class ExceptionManager
	{
		private static readonly object ms_locker = new object();
		private static bool ms_initialized;

		/// <summary>
		/// Once: routes the exceptions of tasks nobody awaited to <see cref="Manage(Exception)"/>.
		/// </summary>
		public static void EnsureInitialized()
		{
			lock ( ms_locker )
			{
				if ( ms_initialized )
					return;
				ms_initialized = true;
			}
			TaskScheduler.UnobservedTaskException += _Handle_TaskScheduler_UnobservedTaskException;
		}

		public static void Manage( this Exception exception )
		{
			_Manage( exception, null, null );
		}

		public static void Manage( Exception exception, string message )
		{
			_Manage( exception, message, null );
		}

		public static void ManageWith<TPolicy>( Exception exception )
			where TPolicy : ExceptionPolicy, new()
		{
			new TPolicy()._Manage( exception );
		}

		/// <summary>
		/// Logs an exception that nothing caught (the process is about to end).
		/// </summary>
		public static void NotifyUnhandledException( Exception exception )
		{
			Logger._Write( new LogContext( eLoggingLevel.Error, "Unhandled exception", null, exception, eExceptionKind.Unhandled ) );
		}

		internal static void _Manage( Exception exception, string message, Type source )
		{
			Logger._Write( new LogContext( eLoggingLevel.Error, message, source, exception, eExceptionKind.Handled ) );
		}

		private static void _Handle_TaskScheduler_UnobservedTaskException( object sender, UnobservedTaskExceptionEventArgs e )
		{
			_Manage( e.Exception, "Unobserved task exception", null );
			e.SetObserved();
		}
	}
}
