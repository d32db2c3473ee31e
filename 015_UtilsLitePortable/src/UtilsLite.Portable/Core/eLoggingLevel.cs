namespace UtilsLite
{
	/// <summary>
	/// How much the <see cref="Logger"/> writes: a message is written when its level is not above <see cref="Logger.LoggingLevel"/>.
	/// </summary>
	public enum eLoggingLevel
	{
		None = 0,
		Error,
		Warning,
		Info,
		Debug,
		All,
		AllPlusTestData
	}
}
