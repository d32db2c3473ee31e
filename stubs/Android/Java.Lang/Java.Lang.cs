// Stand-in for Java.Lang (Xamarin.Android's Java binding): Object (the root of the Java-side classes), String, ICharSequence, Class, JavaSystem.
using System;
using Android.Runtime;

namespace Java.Lang
{
    /// <summary>
    /// Root of the platform classes. Values put where Java wants an object (view.Tag = 3, Tag = "x") are wrapped in it
    /// and come back out with a cast or ToString().
    /// </summary>
    public class Object : IDisposable
    {
        private readonly object m_value;

        public Object()
        {
        }

        public Object(IntPtr javaReference, JniHandleOwnership transfer)
        {
        }

        internal Object(object value)
        {
            m_value = value;
        }

        public IntPtr Handle
        {
            // Always zero here; Xamarin gives the object's JNI reference.
            get { return IntPtr.Zero; }
        }

        public virtual bool Equals(Object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            return obj != null && m_value != null && m_value.Equals(obj.m_value);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as Object);
        }

        public override int GetHashCode()
        {
            return m_value != null ? m_value.GetHashCode() : base.GetHashCode();
        }

        public override string ToString()
        {
            return m_value != null ? m_value.ToString() : GetType().FullName;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }

        public static implicit operator Object(string value)
        {
            return value == null ? null : new String(value);
        }

        /// <summary>
        /// Wraps the int in a plain Object, where Xamarin makes a Java.Lang.Integer; the same is
        /// true of the long, bool and double conversions below.
        /// </summary>
        public static implicit operator Object(int value)
        {
            return new Object(value);
        }

        public static implicit operator Object(long value)
        {
            return new Object(value);
        }

        public static implicit operator Object(bool value)
        {
            return new Object(value);
        }

        public static implicit operator Object(double value)
        {
            return new Object(value);
        }

        public static explicit operator string(Object value)
        {
            return value == null ? null : value.ToString();
        }

        public static explicit operator int(Object value)
        {
            return Convert.ToInt32(value.m_value);
        }

        public static explicit operator long(Object value)
        {
            return Convert.ToInt64(value.m_value);
        }

        public static explicit operator bool(Object value)
        {
            return Convert.ToBoolean(value.m_value);
        }

        public static explicit operator double(Object value)
        {
            return Convert.ToDouble(value.m_value);
        }
    }

    /// <summary>Text as Java passes it (TextView.TextFormatted, Html.FromHtml).</summary>
    public interface ICharSequence
    {
        string ToString();
    }

    public class String : Object, ICharSequence
    {
        public String(string value) : base(value)
        {
        }
    }

    /// <summary>A Java class object; here it names the .NET type it stands for.</summary>
    public sealed class Class : Object
    {
        private Class(Type type)
        {
            Type = type;
        }

        internal Type Type { get; }

        public static Class FromType(Type type)
        {
            return new Class(type);
        }

        public override string ToString()
        {
            return Type.FullName;
        }
    }

    public static class JavaSystem
    {
        public static long CurrentTimeMillis()
        {
            return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        }
    }
}
