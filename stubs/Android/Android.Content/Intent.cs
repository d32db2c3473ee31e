// Stand-in for Android.Content.Intent and IntentFilter (Android platform): what to start (the activity or service class
// or an action), its flags and extras.
using System;
using System.Collections.Generic;
using Android.OS;

namespace Android.Content
{
    [Flags]
    public enum ActivityFlags
    {
        SingleTop = 0x20000000,
        NewTask = 0x10000000,
        ClearTop = 0x04000000,
        ClearTask = 0x00008000,
    }

    public class ActivityNotFoundException : Exception
    {
        public ActivityNotFoundException(string message) : base(message)
        {
        }
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionLocaleChanged = "android.intent.action.LOCALE_CHANGED";
        public const string CategoryDefault = "android.intent.category.DEFAULT";

        private readonly List<string> m_categories = new List<string>();
        private Bundle m_extras;

        public Intent()
        {
        }

        public Intent(Context context, Type type)
        {
            // The context is ignored and only the class is kept; Android builds the component from
            // the context's package name and that class.
            ComponentType = type;
        }

        public Intent(string action)
        {
            Action = action;
        }

        public Intent(string action, Android.Net.Uri uri)
        {
            Action = action;
            Data = uri;
        }

        /// <summary>The class of the activity or service to start (stands for the intent's component).</summary>
        public Type ComponentType { get; set; }

        public string Action { get; set; }

        public Android.Net.Uri Data { get; set; }

        public ActivityFlags Flags { get; set; }

        public ICollection<string> Categories
        {
            get { return m_categories; }
        }

        /// <summary>The extras, or null when none were put.</summary>
        public Bundle Extras
        {
            get { return m_extras == null ? null : new Bundle(m_extras); }
        }

        public Intent AddFlags(ActivityFlags flags)
        {
            Flags |= flags;
            return this;
        }

        public Intent SetFlags(ActivityFlags flags)
        {
            Flags = flags;
            return this;
        }

        public Intent AddCategory(string category)
        {
            // Here a category added twice is kept twice and Categories is never null; Android
            // keeps categories in a set and returns null when none were added.
            m_categories.Add(category);
            return this;
        }

        public bool HasExtra(string name)
        {
            return m_extras != null && m_extras.ContainsKey(name);
        }

        public Intent PutExtras(Bundle extras)
        {
            _Extras().PutAll(extras);
            return this;
        }

        public Intent PutExtra(string name, string value)
        {
            _Extras().PutString(name, value);
            return this;
        }

        public Intent PutExtra(string name, int value)
        {
            _Extras().PutInt(name, value);
            return this;
        }

        public Intent PutExtra(string name, long value)
        {
            _Extras().PutLong(name, value);
            return this;
        }

        public Intent PutExtra(string name, bool value)
        {
            _Extras().PutBoolean(name, value);
            return this;
        }

        public Intent PutExtra(string name, double value)
        {
            _Extras().PutDouble(name, value);
            return this;
        }

        public Intent PutExtra(string name, float value)
        {
            _Extras().PutFloat(name, value);
            return this;
        }

        public Intent PutExtra(string name, Bundle value)
        {
            _Extras().PutBundle(name, value);
            return this;
        }

        public string GetStringExtra(string name)
        {
            return m_extras == null ? null : m_extras.GetString(name);
        }

        public int GetIntExtra(string name, int defaultValue)
        {
            return m_extras == null ? defaultValue : m_extras.GetInt(name, defaultValue);
        }

        public long GetLongExtra(string name, long defaultValue)
        {
            return m_extras == null ? defaultValue : m_extras.GetLong(name, defaultValue);
        }

        public bool GetBooleanExtra(string name, bool defaultValue)
        {
            return m_extras == null ? defaultValue : m_extras.GetBoolean(name, defaultValue);
        }

        public double GetDoubleExtra(string name, double defaultValue)
        {
            return m_extras == null ? defaultValue : m_extras.GetDouble(name, defaultValue);
        }

        public Bundle GetBundleExtra(string name)
        {
            return m_extras == null ? null : m_extras.GetBundle(name);
        }

        private Bundle _Extras()
        {
            return m_extras ?? (m_extras = new Bundle());
        }
    }

    public class IntentFilter : Java.Lang.Object
    {
        private readonly List<string> m_actions = new List<string>();

        public IntentFilter()
        {
        }

        public IntentFilter(string action)
        {
            m_actions.Add(action);
        }

        public void AddAction(string action)
        {
            m_actions.Add(action);
        }

        public bool HasAction(string action)
        {
            return m_actions.Contains(action);
        }
    }
}
