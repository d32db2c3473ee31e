using System;
using System.Collections.Generic;
using System.Globalization;

namespace BrineNex.Mobile.WiFiConfiguration
{
    /// <summary>
    /// A setting of the gateway's WiFi configuration: the value it has and the values it offers
    /// (for the SSID: the networks it sees).
    /// </summary>
    public class WiFiCfgOption<T>
    {
        private readonly List<T> m_options = new List<T>();

        public T Value { get; set; }

        /// <summary>Whether the gateway writes the texts of this setting in hexadecimal.</summary>
        public bool IsHexEncoded { get; set; }

        public IList<T> Options
        {
            get { return m_options; }
        }

        public void AddOption(string text)
        {
            m_options.Add(_Convert(text));
        }

        public void SetValue(string text)
        {
            Value = _Convert(text);
        }

        public WiFiCfgOption<T> Clone()
        {
            var clone = new WiFiCfgOption<T> { Value = Value, IsHexEncoded = IsHexEncoded };
            clone.m_options.AddRange(m_options);
            return clone;
        }

        private T _Convert(string text)
        {
            if (IsHexEncoded && typeof(T) == typeof(string))
            {
                text = WiFiConfig.DecodeHex(text);
            }
            if (typeof(T).IsEnum)
            {
                return (T)Enum.Parse(typeof(T), text.Trim(), true);
            }
            return (T)Convert.ChangeType(text, typeof(T), CultureInfo.InvariantCulture);
        }

        public override string ToString()
        {
            return Value == null ? string.Empty : Value.ToString();
        }
    }
}
