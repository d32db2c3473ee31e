using System;

namespace UtilsLite
{
    /// <summary>
    /// The event that survived a <see cref="RepeatedEventSuppressor{TSender, TArgs}"/>: the last of a burst.
    /// </summary>
    public class SurvivedEventArgs<TSender, TArgs> : EventArgs
    {
        private readonly TArgs m_evt;

        public SurvivedEventArgs(TArgs evt)
        {
            m_evt = evt;
        }

        public TArgs Evt
        {
            get { return m_evt; }
        }
    }
}
