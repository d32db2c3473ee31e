using System.Collections.Generic;

using UtilsLite.Collections;
using UtilsLite.Diagnostics;

namespace UtilsLite.Wizards
{
    /// <summary>
    /// The values a <see cref="Wizard"/> starts with, by key; read-only once frozen.
    /// </summary>
    public class WizardContext : FreezableObj
    {
        private readonly Dictionary<string, object> m_values = new Dictionary<string, object>();

        /// <summary>The value of the key; null when it has none. Setting it throws once the context is frozen.</summary>
        public object this[string key]
        {
            get
            {
                Check.That<PreCondition>().WithId("261210175301").IsNotNull(key);

                object value;
                return m_values.TryGetValue(key, out value) ? value : null;
            }
            set
            {
                Check.That<PreCondition>().WithId("261210175302").IsNotNull(key);

                _CheckNotFrozen();
                m_values[key] = value;
            }
        }
    }
}
