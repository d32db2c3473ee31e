// Stand-in for the Android main (UI) thread and its looper: one thread that runs posted work in order, with a SynchronizationContext.
using System;
using System.Collections.Generic;
using System.Threading;

namespace QuanoLin.AndroidStandIn
{
    /// <summary>
    /// The one UI thread of the stand-in. Work posted to it (RunOnUiThread, Handler.Post, await continuations of code that
    /// runs on it) runs there, one item after the other. Exceptions thrown by posted work are recorded in Host.Crashes.
    /// </summary>
    public sealed class UiThread
    {
        private readonly object m_lock = new object();
        private readonly Queue<Action> m_queue = new Queue<Action>();
        private readonly List<KeyValuePair<DateTime, Action>> m_delayed = new List<KeyValuePair<DateTime, Action>>();
        private readonly Thread m_thread;
        private readonly UiSynchronizationContext m_context;
        private bool m_busy;

        internal UiThread()
        {
            m_context = new UiSynchronizationContext(this);
            m_thread = new Thread(_Loop) { IsBackground = true, Name = "Android UI thread" };
            m_thread.Start();
        }

        public SynchronizationContext Context
        {
            get { return m_context; }
        }

        public bool IsCurrent
        {
            get { return Thread.CurrentThread == m_thread; }
        }

        public void Post(Action action)
        {
            lock (m_lock)
            {
                m_queue.Enqueue(action);
                Monitor.PulseAll(m_lock);
            }
        }

        public void PostDelayed(Action action, long delayMillis)
        {
            lock (m_lock)
            {
                m_delayed.Add(new KeyValuePair<DateTime, Action>(DateTime.UtcNow.AddMilliseconds(Math.Max(0, delayMillis)), action));
                Monitor.PulseAll(m_lock);
            }
        }

        /// <summary>
        /// Runs the action on the UI thread and waits for it (runs it at once when called on the UI thread).
        /// Exceptions of the action are thrown to the caller.
        /// </summary>
        public void Invoke(Action action)
        {
            if (IsCurrent)
            {
                action();
                return;
            }

            Exception error = null;
            using (var done = new ManualResetEventSlim(false))
            {
                Post(() =>
                {
                    try
                    {
                        action();
                    }
                    catch (Exception e)
                    {
                        error = e;
                    }
                    finally
                    {
                        done.Set();
                    }
                });
                done.Wait();
            }

            if (error != null)
            {
                throw new InvalidOperationException("UI thread work failed: " + error.Message, error);
            }
        }

        /// <summary>
        /// Waits until the UI thread has nothing left to run now (delayed work that is not due yet does not count), or the timeout passes.
        /// </summary>
        public bool WaitIdle(int timeoutMillis)
        {
            var end = DateTime.UtcNow.AddMilliseconds(timeoutMillis);
            lock (m_lock)
            {
                while (m_busy || m_queue.Count > 0 || _HasDueDelayed(DateTime.UtcNow))
                {
                    var left = end - DateTime.UtcNow;
                    if (left <= TimeSpan.Zero)
                    {
                        return false;
                    }
                    Monitor.Wait(m_lock, left < TimeSpan.FromMilliseconds(20) ? left : TimeSpan.FromMilliseconds(20));
                }
                return true;
            }
        }

        private bool _HasDueDelayed(DateTime now)
        {
            foreach (var item in m_delayed)
            {
                if (item.Key <= now)
                {
                    return true;
                }
            }
            return false;
        }

        private void _Loop()
        {
            SynchronizationContext.SetSynchronizationContext(m_context);
            while (true)
            {
                Action next = null;
                lock (m_lock)
                {
                    while (next == null)
                    {
                        var now = DateTime.UtcNow;
                        for (int i = 0; i < m_delayed.Count; i++)
                        {
                            if (m_delayed[i].Key <= now)
                            {
                                m_queue.Enqueue(m_delayed[i].Value);
                                m_delayed.RemoveAt(i);
                                i--;
                            }
                        }

                        if (m_queue.Count > 0)
                        {
                            next = m_queue.Dequeue();
                            m_busy = true;
                        }
                        else
                        {
                            Monitor.PulseAll(m_lock);
                            Monitor.Wait(m_lock, m_delayed.Count > 0 ? 10 : 100);
                        }
                    }
                }

                try
                {
                    next();
                }
                catch (Exception e)
                {
                    Host.RecordCrash(e);
                }
                finally
                {
                    lock (m_lock)
                    {
                        m_busy = false;
                        Monitor.PulseAll(m_lock);
                    }
                }
            }
        }

        private sealed class UiSynchronizationContext : SynchronizationContext
        {
            private readonly UiThread m_owner;

            public UiSynchronizationContext(UiThread owner)
            {
                m_owner = owner;
            }

            public override void Post(SendOrPostCallback d, object state)
            {
                m_owner.Post(() => d(state));
            }

            public override void Send(SendOrPostCallback d, object state)
            {
                m_owner.Invoke(() => d(state));
            }

            public override SynchronizationContext CreateCopy()
            {
                return this;
            }
        }
    }
}
