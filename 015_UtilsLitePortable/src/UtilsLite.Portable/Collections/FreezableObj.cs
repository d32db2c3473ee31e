using System;

namespace UtilsLite.Collections
{
    /// <summary>
    /// An object that becomes read-only once <see cref="Freeze"/> is called: its mutators call <see cref="_CheckNotFrozen"/>.
    /// </summary>
    public abstract class FreezableObj
    {
        private volatile bool m_frozen;

        /// <summary>Makes the object read-only; returns it, for chaining.</summary>
        public FreezableObj Freeze()
        {
            m_frozen = true;
            return this;
        }

        /// <summary>Throws <see cref="InvalidOperationException"/> once the object is frozen.</summary>
        protected void _CheckNotFrozen()
        {
            if (m_frozen)
            {
                throw new InvalidOperationException(GetType().Name + " is frozen: it cannot be modified.");
            }
        }
    }
}
