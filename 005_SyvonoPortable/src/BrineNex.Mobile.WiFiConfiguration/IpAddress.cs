/*
 * Parses dotted IPv4 text into four bytes without throwing: text that does not parse is kept as
 * given and marked invalid. The converter lets strings become IpAddress wherever a TypeConverter
 * is consulted.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;

namespace BrineNex.Mobile.WiFiConfiguration
{
    /// <summary>
    /// An IPv4 address as the gateway reads and writes it ("192.168.1.1"); not valid when the text was not one.
    /// </summary>
    [TypeConverter(typeof(IpAddressConverter))]
    public class IpAddress
    {
        private readonly byte[] m_bytes;
        private readonly string m_text;

        private IpAddress(string text, byte[] bytes)
        {
            m_text = text;
            m_bytes = bytes;
        }

        public bool IsValid
        {
            get { return m_bytes != null; }
        }

        public static IpAddress Parse(string text)
        {
            // Only the ends are trimmed, and null becomes empty; "1.2.3" has three parts and is
            // invalid.
            var parts = (text ?? string.Empty).Trim().Split('.');
            if (parts.Length != 4)
            {
                return new IpAddress(text, null);
            }

            var bytes = new byte[4];
            for (int i = 0; i < 4; i++)
            {
                // NumberStyles.None takes digits only, so a sign, an inner space or an empty part
                // fails, as does 300, which exceeds a byte.
                if (!byte.TryParse(parts[i], NumberStyles.None, CultureInfo.InvariantCulture, out bytes[i]))
                {
                    return new IpAddress(text, null);
                }
            }
            return new IpAddress(text, bytes);
        }

        public override string ToString()
        {
            // A valid address is rebuilt from its bytes, so a part written 007 comes back as 7; an
            // invalid one gives its original text, or empty for null.
            return IsValid
                ? string.Join(".", m_bytes.Select(x => x.ToString(CultureInfo.InvariantCulture)))
                : m_text ?? string.Empty;
        }
    }

    /// <summary>
    /// Reads an <see cref="IpAddress"/> from its text (the gateway's configuration gives it so).
    /// </summary>
    public class IpAddressConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            var text = value as string;
            return text != null ? IpAddress.Parse(text) : base.ConvertFrom(context, culture, value);
        }
    }
}
