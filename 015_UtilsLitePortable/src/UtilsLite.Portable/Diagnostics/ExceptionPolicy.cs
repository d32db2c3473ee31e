using System;

namespace UtilsLite.Diagnostics
{
	/// <summary>
	/// What <see cref="ExceptionManager.ManageWith{TPolicy}"/> does with an exception.
	/// </summary>
	public abstract class ExceptionPolicy
	{
		internal abstract void _Manage( Exception exception );
	}

	/// <summary>
	/// The exception is expected and harmless: it is only traced at debug level.
	/// </summary>
	public sealed class IgnorePolicy : ExceptionPolicy
	{
		internal override void _Manage( Exception exception )
		{
			Logger._Write( new LogContext( eLoggingLevel.Debug, "Ignored exception: " + exception.Message, null ) );
		}
	}
}
