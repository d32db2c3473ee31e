using System;

namespace UtilsLite.Threading
{
    /// <summary>
    /// The handlers of an event, added, removed and raised from any thread.
    /// </summary>
    public class ThreadSafeEventHandler<TArgs>
        where TArgs : EventArgs
    {
        private readonly object m_lock = new object();
        private EventHandler<TArgs> m_handlers;

        public void Add(EventHandler<TArgs> handler)
        {
            lock (m_lock)
            {
                m_handlers += handler;
            }
        }

        public void Remove(EventHandler<TArgs> handler)
        {
            lock (m_lock)
            {
                m_handlers -= handler;
            }
        }

        /// <summary>Calls the handlers registered at the moment of the call, outside the lock.</summary>
        public void RaiseEvent(object sender, TArgs args)
        {
            EventHandler<TArgs> handlers;
            lock (m_lock)
            {
                handlers = m_handlers;
            }
            handlers?.Invoke(sender, args);
        }
    }
}
