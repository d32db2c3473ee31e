using System;
using System.Globalization;
using System.Text;

namespace UtilsLite
{
	/// <summary>
	/// One entry of the log, as the <see cref="ILogWriter"/>s and the filters of <see cref="Logger.AddLogger"/> receive it.
	/// </summary>
	public class LogContext
	{
		public LogContext( eLoggingLevel level, string message, Type source, Exception exception = null, eExceptionKind exceptionKind = eExceptionKind.None )
		{
			Timestamp = DateTime.Now;
			Level = level;
			Message = message;
			Source = source;
			Exception = exception;
			ExceptionKind = exceptionKind;
		}

		public DateTime Timestamp { get; private set; }
		public eLoggingLevel Level { get; private set; }
		public string Message { get; private set; }
		public Type Source { get; private set; }
		public Exception Exception { get; private set; }
		public eExceptionKind ExceptionKind { get; private set; }

		/// <summary>
		/// The entry as one text line (plus the exception's own lines), formatted with <see cref="Logger.Culture"/>.
		/// </summary>
		public override string ToString()
		{
			var culture = Logger.Culture._ ?? CultureInfo.InvariantCulture;
			var b = new StringBuilder();
			b.Append( Timestamp.ToString( "yyyy-MM-dd HH:mm:ss.fff", culture ) );
			b.Append( ' ' ).Append( Level.ToString().ToUpperInvariant() );
			if ( Source != null )
				b.Append( " [" ).Append( Source.Name ).Append( ']' );
			if ( !string.IsNullOrEmpty( Message ) )
				b.Append( ' ' ).Append( Message );
			if ( Exception != null )
				b.Append( ExceptionKind == eExceptionKind.Unhandled ? " UNHANDLED " : " " ).Append( Exception );
			return b.ToString();
		}
	}
}
