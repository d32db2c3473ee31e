/*
 * Answers whether a network connection is up by asking the Android connectivity service on every
 * call, through the context handed in at construction.
 */
using System;
using Android.Content;
using Android.Net;
using QuanoLin.Mobile.Communications.Infrastructure;
using UtilsLite.Diagnostics;

namespace QuanoLin.Mobile.Infrastructure
{
    /// <summary>
    /// Tells whether the phone has a network connection, from the Android connectivity service
    /// </summary>
    public class ConnectivityChecker : IConnectivityChecker
    {
        private readonly Context m_context;

        public ConnectivityChecker(Context context)
        {
            Check.That<PreCondition>().WithId("261210182001").IsNotNull(context);

            m_context = context;
        }

        public Boolean IsInternetReachable()
        {
            var connectivityManager = (ConnectivityManager)m_context.GetSystemService(Context.ConnectivityService);

            // A missing service or no active network gives null, and the comparison with true
            // turns that into false.
            return connectivityManager?.ActiveNetworkInfo?.IsConnected == true;
        }
    }
}
