using System;
using System.Threading;
using System.Threading.Tasks;

namespace UtilsLite
{
	/// <summary>
	/// Runs an asynchronous action again when it throws.
	/// </summary>
	public static class RetryHelper
	{
		/// <summary>
		/// Runs <paramref name="action"/> up to <paramref name="attempts"/> times, waiting <paramref name="delayMilliseconds"/>
		/// between attempts, while it throws an exception that <paramref name="shouldRetry"/> accepts (null: any exception but
		/// a cancellation). The exception of the last attempt is thrown.
		/// </summary>
		public static async Task<T> RunAndRetry<T>( Func<Task<T>> action, CancellationToken cancellationToken, int attempts, int delayMilliseconds,
			Func<Exception, bool> shouldRetry, string operationName )
		{
			for ( var attempt = 1; ; attempt++ )
			{
				try
				{
					return await action();
				}
				catch ( Exception ex ) when ( attempt < attempts && !cancellationToken.IsCancellationRequested && !( ex is OperationCanceledException )
											 && ( shouldRetry == null || shouldRetry( ex ) ) )
				{
					Logger.WriteWarning( string.Format( "{0}: attempt {1} of {2} failed ({3})", operationName, attempt, attempts, ex.Message ) );
				}
				await Task.Delay( delayMilliseconds, cancellationToken );
			}
		}
	}
}
