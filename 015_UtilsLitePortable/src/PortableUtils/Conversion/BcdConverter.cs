using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UtilsLite.Diagnostics;
using UtilsLite.Extensions;

namespace UtilsLite
{
  /// <summary>
  /// Packs decimal digits two per byte (high nibble first) into a ulong, and unpacks them back.
  /// </summary>
  public static class BcdConverter
  {
    private static readonly ByteConverter ms_byteConverter = ByteConverter.BigEndian;
    private static readonly Encoding ms_encoding = Encoding.UTF8;

    // http://www.codeproject.com/Articles/1293/Binary-Coded-Decimal-BCD-Converter-Component-NET
    private static bool _IsValidBcd(byte b)
    {
      // extract the high term from b
      if ((byte) ((b >> 4) & 0x0f) > 9)
        return false;

      // extract the low term from b
      if ((byte) (b & 0x0f) > 9)
        return false;

      // both halves of the byte have been successfully tested as valid
      return true;
    }

    /// <summary>
    /// Converts a decimal value to BCD representation.  Inverse operation of 
    ///      FromBcd()
    /// </summary>
    /// <param name="value">The uint value to convert to BCD</param>
    /// <returns>A BCD representation of the value parameter</returns>
    public static ulong ToBcd(ulong value)
    {
      // http://www.codeproject.com/Articles/1293/Binary-Coded-Decimal-BCD-Converter-Component-NET
      string s = value.ToString("0000000000000000");
      // Sixteen zero-padded digits fill exactly eight bytes, e.g. 1234 gives "0000000000001234".
      byte[] bytes = ms_encoding.GetBytes(s);

      var newBytes = new List<byte>();
      int count = 1;
      byte left = 0;
      foreach (byte by in bytes)
      {
        // Digit characters are single bytes in UTF-8, so this gives the digit value 0 to 9.
        byte b = (byte) (by - '0');

        // Odd positions hold the high nibble and even positions complete the byte, e.g. '1','2'
        // gives 0x12.
        if (count % 2 != 0)
          left = (byte) (b << 4);
        else
        {
          b = (byte) (left + b);
          newBytes.Add(b);
          left = 0;
        }

        count++;
      }

      // Big-endian, so the first digit pair becomes the most significant byte: 1234 gives 0x1234.
      return ms_byteConverter.ToUInt64(newBytes, 0);
    }

    /// <summary>
    /// Convert the BCD value to its decimal value.  Inverse operation 
    ///      of ToBcd.
    /// </summary>
    /// <param name="bcdValue">The value to convert from BCD</param>
    /// <returns>The decimal value of the bcdValue</returns>
    public static ulong FromBcd(ulong bcdValue)
    {
      Check
        .That<PreCondition>()
        .WithId("710102000014")
        .IsTrue(IsValidBcd(bcdValue));

      byte[] bytes = ms_byteConverter.FromUInt64(bcdValue);
      // Each valid nibble is 0 to 9, so the hex text reads as the decimal digits: 0x1234 gives
      // "…1234", parsed as 1234.
      string s = bytes.ToHexString(false);

      return ulong.Parse(s);
    }

    // http://www.codeproject.com/Articles/1293/Binary-Coded-Decimal-BCD-Converter-Component-NET
    public static bool IsValidBcd(ulong bcdValue)
    {
      foreach (byte b in ms_byteConverter.FromUInt64(bcdValue))
        if (! _IsValidBcd(b))
          return false;

      return true;
    }

    /// <summary>
    /// An empty sequence counts as valid.
    /// </summary>
    public static bool IsValidBcd(IEnumerable<byte> bytes)
    {
      foreach (byte b in bytes)
        if (!_IsValidBcd(b))
          return false;

      return true;
    }
  }
}
