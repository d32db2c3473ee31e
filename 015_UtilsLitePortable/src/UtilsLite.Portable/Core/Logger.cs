using System;
using System.Globalization;
using System.Linq;

using UtilsLite.Diagnostics;

namespace UtilsLite
{
	/// <summary>
	/// The application log: entries go to every <see cref="ILogWriter"/> added with <see cref="AddLogger"/>
	/// whose filters accept them, if their level is not above <see cref="LoggingLevel"/>.
	/// </summary>
	public static class Logger
	{
		#region FIELDS
		private static readonly object ms_locker = new object();
		private static Registration[] ms_registrations = new Registration[0];
		private static eLoggingLevel ms_loggingLevel = eLoggingLevel.All;
		private static readonly LoggerProxy ms_instance = new LoggerProxy( (Type)null );
		#endregion

		#region PROPERTIES
		/// <summary>The culture the entries are formatted with (invariant until set).</summary>
		public static readonly SettableOnce<CultureInfo> Culture = new SettableOnce<CultureInfo>();

		public static eLoggingLevel LoggingLevel
		{
			get
			{
				return ms_loggingLevel;
			}
			set
			{
				ms_loggingLevel = value;
			}
		}

		/// <summary>A logger with no source type.</summary>
		public static LoggerProxy Instance
		{
			get
			{
				return ms_instance;
			}
		}
		#endregion

		#region WRITERS
		/// <summary>
		/// Adds a sink; <paramref name="tag"/> only names it in the caller's code. <paramref name="messageFilter"/> decides on entries without exception,
		/// <paramref name="exceptionFilter"/> on entries with one; a missing filter accepts everything.
		/// </summary>
		public static void AddLogger( ILogWriter writer, string tag = null, Func<ILogWriter, LogContext, bool> messageFilter = null, Func<ILogWriter, LogContext, bool> exceptionFilter = null )
		{
			Check.That<PreCondition>().WithId( "261210175001" ).IsNotNull( writer );

			lock ( ms_locker )
				ms_registrations = ms_registrations.Concat( new[] { new Registration( writer, messageFilter, exceptionFilter ) } ).ToArray();
		}

		/// <summary>The first added sink of type <typeparamref name="TWriter"/>, or null.</summary>
		public static TWriter TryGetLogger<TWriter>()
			where TWriter : class, ILogWriter
		{
			return ms_registrations.Select( x => x.Writer ).OfType<TWriter>().FirstOrDefault();
		}
		#endregion

		#region WRITE
		public static void WriteDebug( string message )
		{
			_Write( new LogContext( eLoggingLevel.Debug, message, null ) );
		}

		public static void WriteInfo( string message )
		{
			_Write( new LogContext( eLoggingLevel.Info, message, null ) );
		}

		public static void WriteWarning( string message )
		{
			_Write( new LogContext( eLoggingLevel.Warning, message, null ) );
		}

		public static void WriteError( string message )
		{
			_Write( new LogContext( eLoggingLevel.Error, message, null ) );
		}

		internal static void _Write( LogContext context )
		{
			if ( context.Level > ms_loggingLevel )
				return;

			foreach ( var registration in ms_registrations )
			{
				try
				{
					if ( !registration.Accepts( context ) )
						continue;
					lock ( registration )
						registration.Writer.Write( context );
				}
				catch ( Exception )
				{
					// a failing sink must not break the caller nor the other sinks
				}
			}
		}
		#endregion

		#region REGISTRATION
		private sealed class Registration
		{
			private readonly Func<ILogWriter, LogContext, bool> m_messageFilter;
			private readonly Func<ILogWriter, LogContext, bool> m_exceptionFilter;

			public Registration( ILogWriter writer, Func<ILogWriter, LogContext, bool> messageFilter, Func<ILogWriter, LogContext, bool> exceptionFilter )
			{
				Writer = writer;
				m_messageFilter = messageFilter;
				m_exceptionFilter = exceptionFilter;
			}

			public ILogWriter Writer { get; private set; }

			public bool Accepts( LogContext context )
			{
				var filter = context.Exception == null ? m_messageFilter : m_exceptionFilter;
				return filter == null || filter( Writer, context );
			}
		}
		#endregion
	}
}
