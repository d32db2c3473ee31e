/*
 * Base class for background job services. Each instance gets its own logger and an exception
 * manager keyed by the concrete subclass type, and subclasses can read an injected read-only app
 * state.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using UtilsLite.Diagnostics;
using UtilsLite.Patterns;
using QuanoLin.Mobile.Core;

namespace QuanoLin.Mobile.Infrastructure
{
    public abstract class JobIntentServiceBase : Android.Support.V4.App.JobIntentService
    {
        public readonly Injectable<ReadOnlyAppState> AppState = new Injectable<ReadOnlyAppState>();

        protected JobIntentServiceBase()
        {
            m_logger = new LoggerProxy(this);
            m_exceptionManager = new ExceptionManagerProxy(GetType());
        }

        public ExceptionManagerProxy ExceptionManager
        {
            get
            {
                return m_exceptionManager;
            }
        }

        public LoggerProxy Logger
        {
            get
            {
                return m_logger;
            }
        }

        /// <summary>
        /// JobIntentService requires the same job id for every piece of work enqueued for a given
        /// service class.
        /// </summary>
        public const int MyIntentServiceId = 574;

        private readonly LoggerProxy m_logger;
        private readonly ExceptionManagerProxy m_exceptionManager;
    }
}
