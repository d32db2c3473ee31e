namespace UtilsLite.Extensions
{
    using System;

    public static class ByteArrayEx
    {
        /// <summary>Two hex digits a byte, no separators.</summary>
        public static string ToHexString(this byte[] self, bool isUpperCase = true)
        {
            return isUpperCase ? Convert.ToHexString(self) : Convert.ToHexStringLower(self);
        }
    }
}
