namespace UtilsLite
{
	/// <summary>
	/// An <see cref="IResultInfo{T}"/> filled in step by step; it is a failure until <see cref="Success"/> is set.
	/// </summary>
	public class MutableResultInfo<T> : IResultInfo<T>
	{
		public bool Success { get; set; }
		public T Result { get; set; }
		public string FailureReason { get; set; }
	}
}
