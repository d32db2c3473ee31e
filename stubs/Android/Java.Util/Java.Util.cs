// Stand-in for Java.Util (Xamarin.Android's Java binding): Locale (the phone's language) and BitSet.
using System.Collections.Generic;
using System.Globalization;

namespace Java.Util
{
    public sealed class Locale : Java.Lang.Object
    {
        private readonly string m_name;

        private Locale(string name)
        {
            m_name = name;
        }

        /// <summary>The phone's locale, in Java's form (e.g. "en_US"): the language set on the phone, else the culture of the process.</summary>
        public static Locale Default
        {
            get
            {
                var name = QuanoLin.AndroidStandIn.Host.Locale ?? CultureInfo.CurrentCulture.Name;
                return new Locale(string.IsNullOrEmpty(name) ? "en_US" : name.Replace('-', '_'));
            }
        }

        public override string ToString()
        {
            return m_name;
        }
    }

    public class BitSet : Java.Lang.Object
    {
        private readonly HashSet<int> m_bits = new HashSet<int>();

        public void Set(int index)
        {
            m_bits.Add(index);
        }

        public bool Get(int index)
        {
            return m_bits.Contains(index);
        }
    }
}
