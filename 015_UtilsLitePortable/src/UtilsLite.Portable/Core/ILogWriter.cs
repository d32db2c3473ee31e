namespace UtilsLite
{
	/// <summary>
	/// A sink of the <see cref="Logger"/> (see <see cref="Logger.AddLogger"/>).
	/// </summary>
	public interface ILogWriter
	{
		void Write( LogContext context );
	}
}
