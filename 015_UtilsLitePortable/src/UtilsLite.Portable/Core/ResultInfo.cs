namespace UtilsLite
{
	/// <summary>
	/// Builds <see cref="IResultInfo{T}"/> values.
	/// </summary>
	public static class ResultInfo
	{
		public static IResultInfo<Null> Success()
		{
			return Success( Null.Instance );
		}

		public static IResultInfo<T> Success<T>( T result )
		{
			return new MutableResultInfo<T> { Success = true, Result = result };
		}

		public static IResultInfo<Null> Failure( string failureReason = null )
		{
			return Failure<Null>( failureReason );
		}

		public static IResultInfo<T> Failure<T>( string failureReason = null )
		{
			return new MutableResultInfo<T> { Success = false, FailureReason = failureReason };
		}

		/// <summary>
		/// The same outcome without its result.
		/// </summary>
		public static IResultInfo<Null> ToNullResult<T>( this IResultInfo<T> self )
		{
			return new MutableResultInfo<Null> { Success = self.Success, Result = self.Success ? Null.Instance : null, FailureReason = self.FailureReason };
		}
	}

	/// <summary>
	/// The outcome of an operation with its result and a status (e.g. an HTTP status code).
	/// </summary>
	public class ResultInfo<T, TStatus> : IResultInfo<T, TStatus>
	{
		private readonly bool m_success;
		private readonly T m_result;
		private readonly TStatus m_status;

		public ResultInfo( bool success, T result, TStatus status )
		{
			m_success = success;
			m_result = result;
			m_status = status;
		}

		public bool Success
		{
			get
			{
				return m_success;
			}
		}

		public T Result
		{
			get
			{
				return m_result;
			}
		}

		public TStatus Status
		{
			get
			{
				return m_status;
			}
		}
	}
}
