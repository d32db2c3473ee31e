/*
 * Converts integers to byte arrays and back in one fixed byte order. Two shared instances, one
 * big-endian and one little-endian, are reached through BigEndian or HostEndian. The From methods
 * pass the value's bits to _FromBits, which places each byte by a shift, and ToUInt64 puts the
 * bytes back together the same way.
 */
namespace UtilsLite
{
    using System;
    using System.Collections.Generic;

    /// <summary>Integers to bytes and back in one byte order.</summary>
    public class ByteConverter
    {
        /// <summary>
        /// The private constructor means these two are the only instances, made once and shared.
        /// </summary>
        private static readonly ByteConverter ms_bigEndian = new ByteConverter(true);
        private static readonly ByteConverter ms_littleEndian = new ByteConverter(false);

        private readonly bool m_bigEndian;

        private ByteConverter(bool bigEndian)
        {
            m_bigEndian = bigEndian;
        }

        #region Instances

        /// <summary>Most significant byte first.</summary>
        public static ByteConverter BigEndian
        {
            get { return ms_bigEndian; }
        }

        /// <summary>The byte order of this machine.</summary>
        public static ByteConverter HostEndian
        {
            // This is the only way to reach the little-endian instance, and it does so only on a
            // little-endian host.
            get { return BitConverter.IsLittleEndian ? ms_littleEndian : ms_bigEndian; }
        }

        #endregion

        #region Conversions

        public byte[] FromUInt64(ulong value)
        {
            return _FromBits(value, 8);
        }

        public byte[] FromInt32(int value)
        {
            // The unchecked cast keeps the two's-complement bits, so -1 gives four 0xFF bytes.
            return _FromBits(unchecked((uint)value), 4);
        }

        /// <summary>The 8 bytes from <paramref name="startIndex"/> on as an unsigned integer.</summary>
        public ulong ToUInt64(IList<byte> bytes, int startIndex)
        {
            ulong value = 0;
            for (int i = 0; i < 8; i++)
            {
                // Needs at least 8 bytes from startIndex. Big-endian shifts byte 0 by 56 bits, the
                // highest; little-endian shifts it by 0.
                int shift = m_bigEndian ? (7 - i) * 8 : i * 8;
                value |= (ulong)bytes[startIndex + i] << shift;
            }
            return value;
        }

        private byte[] _FromBits(ulong value, int size)
        {
            var bytes = new byte[size];
            for (int i = 0; i < size; i++)
            {
                // Example: 0x0102 with size 4 in big-endian uses shifts 24, 16, 8 and 0, giving 00
                // 00 01 02; little-endian gives 02 01 00 00. The byte cast keeps only the low 8
                // bits.
                int shift = m_bigEndian ? (size - 1 - i) * 8 : i * 8;
                bytes[i] = (byte)(value >> shift);
            }
            return bytes;
        }

        #endregion
    }
}
