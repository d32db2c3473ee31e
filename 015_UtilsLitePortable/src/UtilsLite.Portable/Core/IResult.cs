namespace UtilsLite
{
	/// <summary>
	/// The outcome of an operation.
	/// </summary>
	public interface IResult
	{
		bool Success { get; }
	}
}
