/*
 * Keeps each instance's value in a static dictionary keyed by an id taken from a shared counter,
 * so the object holds only the id; the finalizer removes the entry.
 */
namespace UtilsLite
{
    using System.Collections.Generic;

    public class HiddenReference<T>
    {
        #region PRIVATE FIELDS
        private static readonly Dictionary<int, T> ms_dictionary = new Dictionary<int, T>();
        private static int ms_lastId;

        private readonly int m_id;
        #endregion

        #region CTOR - DTOR

        public HiddenReference()
        {
            lock(ms_dictionary)
                m_id = ms_lastId++;
        }
        ~HiddenReference()
        {
            lock(ms_dictionary)
                ms_dictionary.Remove(m_id);
        }
        #endregion

        #region PROPERTIES

        public T Value
        {
            // Reading before any assignment throws KeyNotFoundException, since no entry exists
            // yet.
            get { lock(ms_dictionary) return ms_dictionary[m_id]; } 
            set { lock(ms_dictionary) ms_dictionary[m_id] = value; }
        }
        #endregion
    }
}
