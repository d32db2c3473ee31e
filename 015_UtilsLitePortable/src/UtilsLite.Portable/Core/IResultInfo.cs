namespace UtilsLite
{
	/// <summary>
	/// The outcome of an operation with its result, or the reason of its failure.
	/// </summary>
	public interface IResultInfo<out T> : IResult
	{
		T Result { get; }
		string FailureReason { get; }
	}

	/// <summary>
	/// The outcome of an operation with its result and a status (e.g. an HTTP status code).
	/// </summary>
	public interface IResultInfo<out T, out TStatus> : IResult
	{
		T Result { get; }
		TStatus Status { get; }
	}
}
