using Android.OS;
using UtilsLite.Patterns;

namespace UtilsLite.Droid
{
    /// <summary>
    /// A state of an activity or fragment that survives its re-creation: saved into the bundle of
    /// OnSaveInstanceState and loaded back from the bundle of OnCreate, as a string of the injected serializer.
    /// </summary>
    public class RestorableState<TState> where TState : class, new()
    {
        #region Fields

        public readonly Injectable<global::UtilsLite.Droid.RestorableState.ISerializer> Serializer = new Injectable<global::UtilsLite.Droid.RestorableState.ISerializer>();

        private readonly string m_key;
        private TState m_value = new TState();

        #endregion

        /// <param name="key">the key of the state in the bundle: unique among the states saved in the same bundle</param>
        public RestorableState(string key)
        {
            m_key = key;
        }

        /// <summary>The state: a new one until one is loaded.</summary>
        public TState Value
        {
            get { return m_value; }
        }

        /// <summary>Takes the state saved in the bundle, if the bundle holds one.</summary>
        public void Load(Bundle bundle)
        {
            if (bundle == null || !bundle.ContainsKey(m_key))
            {
                return;
            }

            var saved = bundle.GetString(m_key);
            if (saved == null)
            {
                return;
            }

            m_value = (TState)Serializer._.DeserializeObject(saved, typeof(TState)) ?? new TState();
        }

        /// <summary>Puts the state in the bundle.</summary>
        public void Save(Bundle bundle)
        {
            if (bundle == null)
            {
                return;
            }

            bundle.PutString(m_key, Serializer._.SerializeObject(m_value));
        }
    }
}
