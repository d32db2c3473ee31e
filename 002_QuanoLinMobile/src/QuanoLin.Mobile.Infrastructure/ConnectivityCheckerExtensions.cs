using System;
using System.Threading.Tasks;
using QuanoLin.Mobile.Communications.Infrastructure;
using UtilsLite.Diagnostics;

namespace QuanoLin.Mobile.Infrastructure
{
    public static class ConnectivityCheckerExtensions
    {
        private const int k_maxAttempts = 3;
        private static readonly TimeSpan ms_retryDelay = TimeSpan.FromSeconds(1);

        /// <summary>
        /// Runs the call again when it failed for want of internet but the phone tells that internet is reachable again
        /// (e.g. the connection came back while starting), up to three attempts
        /// </summary>
        public static async Task<T> RetryIfInternetReachable<T>(this IConnectivityChecker connectivityChecker, Func<Task<T>> call)
        {
            Check.That<PreCondition>().WithId("261210182002").IsNotNull(connectivityChecker).WithId("261210182003").IsNotNull(call);

            for (int attempt = 1; ; attempt++)
            {
                try
                {
                    return await call();
                }
                catch (InternetUnreachableException) when (attempt < k_maxAttempts && connectivityChecker.IsInternetReachable())
                {
                    await Task.Delay(ms_retryDelay);
                }
            }
        }
    }
}
