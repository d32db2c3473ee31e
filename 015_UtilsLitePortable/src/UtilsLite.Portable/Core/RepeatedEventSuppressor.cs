using System;
using System.Threading;

namespace UtilsLite
{
    /// <summary>
    /// Lets only the last of a burst of events through: <see cref="Survived"/> is raised (on a timer thread)
    /// once no event was notified for the given time.
    /// </summary>
    public class RepeatedEventSuppressor<TSender, TArgs>
    {
        #region Fields

        private readonly int m_milliseconds;
        private readonly object m_lock = new object();
        private Timer m_timer;
        private TArgs m_lastArgs;

        #endregion


        public event EventHandler<SurvivedEventArgs<TSender, TArgs>> Survived;


        #region Life cycle

        /// <param name="milliseconds">How long an event must stay the last one to survive.</param>
        public RepeatedEventSuppressor(int milliseconds)
        {
            m_milliseconds = milliseconds;
        }

        #endregion


        #region Methods

        public void NotifyEvent(TSender sender, TArgs args)
        {
            lock (m_lock)
            {
                m_lastArgs = args;
                if (m_timer == null)
                {
                    m_timer = new Timer(_Handle_Timer_Elapsed, null, m_milliseconds, Timeout.Infinite);
                }
                else
                {
                    m_timer.Change(m_milliseconds, Timeout.Infinite);
                }
            }
        }

        #endregion


        #region Implementation

        private void _Handle_Timer_Elapsed(object state)
        {
            TArgs args;
            lock (m_lock)
            {
                args = m_lastArgs;
            }
            Survived?.Invoke(this, new SurvivedEventArgs<TSender, TArgs>(args));
        }

        #endregion
    }
}
