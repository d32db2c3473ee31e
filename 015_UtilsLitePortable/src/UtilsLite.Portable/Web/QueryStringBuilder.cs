namespace UtilsLite.Web
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;

    /// <summary>
    /// The query string of a URL: "?key1=value1&amp;key2=value2" (empty without parameters), keys and values encoded by the
    /// given function, parameters in the order they were first added.
    /// </summary>
    public class QueryStringBuilder
    {
        private readonly Func<string, string> m_urlEncode;
        private readonly List<KeyValuePair<string, string>> m_parameters = new List<KeyValuePair<string, string>>();

        public QueryStringBuilder(Func<string, string> urlEncode)
        {
            m_urlEncode = urlEncode;
        }

        /// <summary>Sets the parameter <paramref name="key"/> (null gives an empty value), replacing its former value.</summary>
        public void AddOrReplace(string key, object value)
        {
            var text = Convert.ToString(value, CultureInfo.InvariantCulture) ?? string.Empty;
            int index = m_parameters.FindIndex(x => x.Key == key);
            if (index >= 0)
                m_parameters[index] = new KeyValuePair<string, string>(key, text);
            else
                m_parameters.Add(new KeyValuePair<string, string>(key, text));
        }

        public override string ToString()
        {
            if (m_parameters.Count == 0)
                return string.Empty;
            return "?" + string.Join("&", m_parameters.Select(x => m_urlEncode(x.Key) + "=" + m_urlEncode(x.Value)));
        }
    }
}
