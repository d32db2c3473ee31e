/*
 * Base class for broadcast receivers that gives each instance its own logger and exception
 * manager, both created in the constructor.
 */
using Android.Content;

using UtilsLite.Diagnostics;

namespace QuanoLin.Mobile.Infrastructure
{
    public abstract class BroadcastReceiverBase : BroadcastReceiver
    {
        protected BroadcastReceiverBase()
        {
            m_logger = new LoggerProxy(this);
            // GetType() returns the concrete subclass, so exceptions are attributed to the
            // receiver that actually ran.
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

        private readonly LoggerProxy m_logger;
        private readonly ExceptionManagerProxy m_exceptionManager;
    }
}
