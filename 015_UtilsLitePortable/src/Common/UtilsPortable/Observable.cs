/*
 * Holds a value and raises Changed when an assignment differs from the current one, or on demand
 * through Pulse. An optional locker given at construction makes Set and Pulse pass their
 * precondition check only when callers supply an equal locker. The Value setter passes a null
 * locker, so on a locked instance it fails that check.
 */
namespace UtilsLite
{
    using System;
    using Check = Diagnostics.Check;

    /// <summary>
    /// Simple observable, to help reduce the number of pattern and explicit handling of each objects for Event notifications.
    /// </summary>
    /// <typeparam name="T">Type of the observed value</typeparam>
    public class Observable<T>
    {
        #region INTERFACE
        public class ChangedEventArgs : EventArgs
        {
            private readonly T    m_oldValue;
            private readonly T    m_newValue;
            private readonly bool m_pulsed;
            public ChangedEventArgs(T oldValue, T newValue, bool pulsed) { m_oldValue = oldValue;  m_newValue = newValue; m_pulsed = pulsed; }

            public T NewValue { get { return m_newValue; } }
            public T OldValue { get { return m_oldValue; } }
            public bool Pulsed { get { return m_pulsed; } }
        }

        public event EventHandler<ChangedEventArgs> Changed;
        #endregion

        #region CTOR
        private readonly Func<T, T, bool> m_equalityFunc;
        public Observable(T initValue = default(T), object locker = null, Func<T, T, bool> equalityFunc = null)
        {
            m_value = initValue;
            m_locker = locker;
            // Without a custom comparer, EqualityComparer<T>.Default decides change, so setting 5
            // over 5 raises nothing.
            m_equalityFunc = equalityFunc ?? ((T one, T other) => System.Collections.Generic.EqualityComparer<T>.Default.Equals(one, other));
        }
        #endregion
        #region SETTERS
        public void Set(T value, object locker)
		{
			Check.That<Diagnostics.PreCondition>().WithId("190410230732").IsTrue(m_locker == null || object.Equals(locker, m_locker), "Observable is locked");
            // Change is computed before storing, and the value is stored even when equal, so an
            // equal but distinct reference still replaces the old one without an event.
            var changed = m_equalityFunc(m_value, value) == false;
			var oldValue = m_value;
			m_value = value;
            if (changed) Changed?.Invoke(this, new ChangedEventArgs(oldValue, value, false));
		}
		public T Value
        {
            get { return m_value; }
            set { Set(value, locker: null); }
        }
        #endregion
        #region PULSE
        public bool IsLocked { get { return m_locker != null; } }
		public void Pulse(object locker = null)
		{
            Check.That<Diagnostics.PreCondition>().WithId("190410231114").IsTrue(m_locker == null || object.Equals(locker, m_locker), "Observable is locked");
            // Fires even without a change, with old and new both the current value and Pulsed true
            // so handlers can tell it from a real change.
            Changed?.Invoke(this, new ChangedEventArgs(Value, Value, true));
        }
		#endregion
		#region FIELDS
		private T               m_value;
        private readonly object m_locker;
        #endregion
    }
}
