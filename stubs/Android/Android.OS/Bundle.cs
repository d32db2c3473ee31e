// Stand-in for Android.OS.Bundle (Android platform): a map of keys to values (extras, saved instance state, fragment arguments).
using System.Collections.Generic;

namespace Android.OS
{
    public sealed class Bundle : Java.Lang.Object
    {
        private readonly Dictionary<string, object> m_values = new Dictionary<string, object>();

        public Bundle()
        {
        }

        public Bundle(Bundle other)
        {
            if (other != null)
            {
                foreach (var item in other.m_values)
                {
                    m_values[item.Key] = item.Value;
                }
            }
        }

        public int Size()
        {
            return m_values.Count;
        }

        public bool IsEmpty
        {
            get { return m_values.Count == 0; }
        }

        public bool ContainsKey(string key)
        {
            return m_values.ContainsKey(key);
        }

        public ICollection<string> KeySet()
        {
            // A copy of the keys, so removing from it leaves the bundle as it is, unlike Android,
            // whose key set is a live view of the bundle.
            return new List<string>(m_values.Keys);
        }

        public void Remove(string key)
        {
            m_values.Remove(key);
        }

        public void PutString(string key, string value)
        {
            m_values[key] = value;
        }

        public string GetString(string key)
        {
            return _Get<string>(key, null);
        }

        public string GetString(string key, string defaultValue)
        {
            return _Get(key, defaultValue) ?? defaultValue;
        }

        public void PutInt(string key, int value)
        {
            m_values[key] = value;
        }

        public int GetInt(string key)
        {
            return _Get(key, 0);
        }

        public int GetInt(string key, int defaultValue)
        {
            return _Get(key, defaultValue);
        }

        public void PutLong(string key, long value)
        {
            m_values[key] = value;
        }

        public long GetLong(string key)
        {
            return _Get(key, 0L);
        }

        public long GetLong(string key, long defaultValue)
        {
            return _Get(key, defaultValue);
        }

        public void PutBoolean(string key, bool value)
        {
            m_values[key] = value;
        }

        public bool GetBoolean(string key)
        {
            return _Get(key, false);
        }

        public bool GetBoolean(string key, bool defaultValue)
        {
            return _Get(key, defaultValue);
        }

        public void PutDouble(string key, double value)
        {
            m_values[key] = value;
        }

        public double GetDouble(string key)
        {
            return _Get(key, 0d);
        }

        public double GetDouble(string key, double defaultValue)
        {
            return _Get(key, defaultValue);
        }

        public void PutFloat(string key, float value)
        {
            m_values[key] = value;
        }

        public float GetFloat(string key, float defaultValue)
        {
            return _Get(key, defaultValue);
        }

        public void PutBundle(string key, Bundle value)
        {
            m_values[key] = value;
        }

        public Bundle GetBundle(string key)
        {
            return _Get<Bundle>(key, null);
        }

        public void PutStringArray(string key, string[] value)
        {
            m_values[key] = value;
        }

        public string[] GetStringArray(string key)
        {
            return _Get<string[]>(key, null);
        }

        public void PutAll(Bundle other)
        {
            foreach (var item in other.m_values)
            {
                m_values[item.Key] = item.Value;
            }
        }

        /// <summary>Like Android, a value of another kind than asked for gives the default.</summary>
        private T _Get<T>(string key, T defaultValue)
        {
            object value;
            // A null key only ever gives the default here, and Put, Remove or ContainsKey with a
            // null key throw; Android's Bundle takes a null key like any other.
            if (key != null && m_values.TryGetValue(key, out value) && value is T)
            {
                return (T)value;
            }
            return defaultValue;
        }
    }
}
