// Stand-in for Android.Content.ISharedPreferences (Android platform): named key/value preferences, kept in memory and
// saved, as Android does, to an XML file (<Host.DataFolder>/shared_prefs/<name>.xml).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml.Linq;
using QuanoLin.AndroidStandIn;

namespace Android.Content
{
    public interface ISharedPreferences
    {
        bool Contains(string key);
        string GetString(string key, string defValue);
        int GetInt(string key, int defValue);
        long GetLong(string key, long defValue);
        float GetFloat(string key, float defValue);
        bool GetBoolean(string key, bool defValue);
        ISharedPreferencesEditor Edit();
    }

    public interface ISharedPreferencesEditor
    {
        ISharedPreferencesEditor PutString(string key, string value);
        ISharedPreferencesEditor PutInt(string key, int value);
        ISharedPreferencesEditor PutLong(string key, long value);
        ISharedPreferencesEditor PutFloat(string key, float value);
        ISharedPreferencesEditor PutBoolean(string key, bool value);
        ISharedPreferencesEditor Remove(string key);
        ISharedPreferencesEditor Clear();
        bool Commit();
        void Apply();
    }

    internal sealed class SharedPreferences : Java.Lang.Object, ISharedPreferences
    {
        private readonly object m_lock = new object();
        private readonly string m_path;
        private readonly Dictionary<string, object> m_values = new Dictionary<string, object>();

        public SharedPreferences(string name)
        {
            m_path = Path.Combine(Host.DataFolder, "shared_prefs", name + ".xml");
            if (File.Exists(m_path))
            {
                foreach (var e in XDocument.Load(m_path).Root.Elements())
                {
                    var key = (string)e.Attribute("name");
                    var value = (string)e.Attribute("value");
                    switch (e.Name.LocalName)
                    {
                        case "string": m_values[key] = e.Value; break;
                        case "int": m_values[key] = int.Parse(value, CultureInfo.InvariantCulture); break;
                        case "long": m_values[key] = long.Parse(value, CultureInfo.InvariantCulture); break;
                        case "float": m_values[key] = float.Parse(value, CultureInfo.InvariantCulture); break;
                        case "boolean": m_values[key] = bool.Parse(value); break;
                    }
                }
            }
        }

        public bool Contains(string key)
        {
            lock (m_lock)
            {
                return m_values.ContainsKey(key);
            }
        }

        public string GetString(string key, string defValue)
        {
            return _Get(key, defValue);
        }

        public int GetInt(string key, int defValue)
        {
            return _Get(key, defValue);
        }

        public long GetLong(string key, long defValue)
        {
            return _Get(key, defValue);
        }

        public float GetFloat(string key, float defValue)
        {
            return _Get(key, defValue);
        }

        public bool GetBoolean(string key, bool defValue)
        {
            return _Get(key, defValue);
        }

        public ISharedPreferencesEditor Edit()
        {
            return new Editor(this);
        }

        private T _Get<T>(string key, T defValue)
        {
            lock (m_lock)
            {
                object value;
                if (!m_values.TryGetValue(key, out value))
                {
                    return defValue;
                }
                if (!(value is T))
                {
                    // A stored value of another type throws InvalidCastException here, where
                    // Android throws ClassCastException.
                    throw new InvalidCastException("Preference \"" + key + "\" is a " + value.GetType().Name + ", not a " + typeof(T).Name);
                }
                return (T)value;
            }
        }

        private void _Apply(bool clear, Dictionary<string, object> changes)
        {
            lock (m_lock)
            {
                if (clear)
                {
                    m_values.Clear();
                }
                foreach (var change in changes)
                {
                    if (change.Value == null)
                    {
                        m_values.Remove(change.Key);
                    }
                    else
                    {
                        m_values[change.Key] = change.Value;
                    }
                }

                var map = new XElement("map");
                foreach (var item in m_values)
                {
                    if (item.Value is string)
                    {
                        map.Add(new XElement("string", new XAttribute("name", item.Key), (string)item.Value));
                    }
                    else
                    {
                        var kind = item.Value is bool ? "boolean" : item.Value is int ? "int" : item.Value is long ? "long" : "float";
                        map.Add(new XElement(kind, new XAttribute("name", item.Key),
                            new XAttribute("value", Convert.ToString(item.Value, CultureInfo.InvariantCulture).ToLowerInvariant())));
                    }
                }
                Directory.CreateDirectory(Path.GetDirectoryName(m_path));
                new XDocument(map).Save(m_path);
            }
        }

        private sealed class Editor : Java.Lang.Object, ISharedPreferencesEditor
        {
            private readonly SharedPreferences m_owner;
            private readonly Dictionary<string, object> m_changes = new Dictionary<string, object>();
            private bool m_clear;

            public Editor(SharedPreferences owner)
            {
                m_owner = owner;
            }

            public ISharedPreferencesEditor PutString(string key, string value)
            {
                m_changes[key] = value;
                return this;
            }

            public ISharedPreferencesEditor PutInt(string key, int value)
            {
                m_changes[key] = value;
                return this;
            }

            public ISharedPreferencesEditor PutLong(string key, long value)
            {
                m_changes[key] = value;
                return this;
            }

            public ISharedPreferencesEditor PutFloat(string key, float value)
            {
                m_changes[key] = value;
                return this;
            }

            public ISharedPreferencesEditor PutBoolean(string key, bool value)
            {
                m_changes[key] = value;
                return this;
            }

            public ISharedPreferencesEditor Remove(string key)
            {
                m_changes[key] = null;
                return this;
            }

            public ISharedPreferencesEditor Clear()
            {
                m_clear = true;
                return this;
            }

            public bool Commit()
            {
                // The editor's changes and clear flag stay set after a commit, so committing this
                // editor again applies them again; Android's editor empties its pending changes on
                // each commit.
                m_owner._Apply(m_clear, m_changes);
                // Always true here, because a failed write throws from _Apply; Android's commit
                // returns false instead.
                return true;
            }

            public void Apply()
            {
                // Writes to disk at once, on the calling thread; Android's apply updates memory at
                // once and writes to disk in the background.
                Commit();
            }
        }
    }
}
