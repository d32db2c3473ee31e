/*
 * Switches the current culture while the object lives and, on dispose, puts back the culture that
 * was current at construction.
 */
using System;
using System.Globalization;

using UtilsLite.Diagnostics;

namespace UtilsLite.Globalization
{
    /// <summary>
    /// Sets the culture of the current thread until disposed: <c>using (new CultureScope(CultureInfo.InvariantCulture)) { ... }</c>.
    /// </summary>
    public class CultureScope : IDisposable
    {
        private readonly CultureInfo m_previousCulture;
        private bool m_disposed;

        public CultureScope(CultureInfo culture)
        {
            Check.That<PreCondition>().WithId("261210174701").IsNotNull(culture);

            // This is read before the assignment so that Dispose restores the caller's culture,
            // not the new one.
            m_previousCulture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = culture;
        }

        public void Dispose()
        {
            // A repeated Dispose returns here, so it cannot overwrite a culture set after the
            // first restore.
            if (m_disposed)
            {
                return;
            }
            m_disposed = true;
            CultureInfo.CurrentCulture = m_previousCulture;
        }
    }
}
