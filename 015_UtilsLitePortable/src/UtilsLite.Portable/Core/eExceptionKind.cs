namespace UtilsLite
{
	/// <summary>
	/// Whether a log entry carries an exception, and whether the code caught it.
	/// </summary>
	public enum eExceptionKind
	{
		None = 0,
		Handled,
		Unhandled
	}
}
