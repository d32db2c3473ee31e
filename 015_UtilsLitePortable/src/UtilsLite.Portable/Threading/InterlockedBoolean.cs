using System.Threading;

namespace UtilsLite.Threading
{
    /// <summary>
    /// A boolean (initially false) that threads set atomically.
    /// </summary>
    public class InterlockedBoolean
    {
        private int m_value;

        /// <summary>
        /// Sets the value to true if it is <paramref name="expected"/>; returns whether it was.
        /// <c>True(false)</c> is true for the first caller only.
        /// </summary>
        public bool True(bool expected)
        {
            var comparand = expected ? 1 : 0;
            return Interlocked.CompareExchange(ref m_value, 1, comparand) == comparand;
        }
    }
}
