/*
 * Accumulates bits in the order they are appended, writing each appended value most significant
 * bit first, and turns them into unsigned integers or a byte sequence. The declared size, a
 * multiple of 8, caps how many bits AppendBits may add. It also decides which one of ToByte,
 * ToUint16, ToUint32 or ToUint64 may be called. Conversions pad missing trailing bits with zeros,
 * so the first appended bit becomes the highest bit of the result.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using UtilsLite.Diagnostics;
using UtilsLite.Extensions;

namespace UtilsLite
{
  public class BitArrayBuilder
  {
    /// <summary>
    /// Capacity in bits, which must be a multiple of 8; the bit count is checked against it after
    /// every append.
    /// </summary>
    private readonly ushort m_size;
    private readonly List<bool> m_bits;

    public BitArrayBuilder(ushort size)
    {
      Check
        .That<PreCondition>()
        .WithId("710102000015")
        .IsTrue(size % 8 == 0);

      m_bits = new List<bool>(size);
      m_size = size;
    }

    /// <summary>
    /// The given bits are copied in order, and their count is not compared with size here.
    /// </summary>
    public BitArrayBuilder(ushort size, IEnumerable<bool> bits)
    {
      Check
        .That<PreCondition>()
        .WithId("710102000016")
        .IsTrue(size % 8 == 0);

      Check
        .That<PreCondition>()
        .WithId("710102000017")
        .IsNotNull(bits);

      m_bits = new List<bool>(size);
      m_bits.AddRange(bits);

      m_size = size;
    }

    public void AppendBits(ulong value, byte numOfBits)
    {
      // Largest value that fits in numOfBits. The 64 case is split off because C# masks a ulong
      // shift count to six bits, so 1UL << 64 is 1 and the maximum would be 0.
      ulong max = numOfBits >= 64 ? ulong.MaxValue : ((1UL << numOfBits) - 1);

      Check
        .That<PreCondition>()
        .WithId("710102000018")
        .IsTrue(value <= max);

      var bits = new List<bool>(numOfBits);
      // Bits are read least significant first and then reversed, so value 5 with numOfBits 4
      // yields 0,1,0,1 and the high bit lands first.
      for (int i = 0; i < numOfBits; i++)
      {
        bool bit = (value & 0x01) == 1;
        bits.Add(bit);

        value >>= 1;
      }

      bits.Reverse();

      m_bits.AddRange(bits);

      Check
        .That<Invariant>()
        .WithId("710102000019")
        .IsTrue(m_bits.Count <= m_size);
    }
    
    public byte ToByte()
    {
      Check
        .That<Assertion>()
        .WithId("710102000020")
        .IsTrue(m_size == 8);

      byte num = 0;

      var bits = new List<bool>(m_bits);
      // Pads the unfilled tail with zeros, then reverses so that index i carries weight 2^i; bits
      // 1,0,1 in an 8-bit builder become 10100000, which is 160.
      bits.AddRange(new bool [m_size - m_bits.Count]);
      bits.Reverse();
      for (int i = 0; i < m_size; i++)
      {
        if (bits[i])
          num += (byte)Math.Pow(2, i);
      }
      
      return num;
    }

    public UInt16 ToUint16()
    {
      Check
        .That<Assertion>()
        .WithId("710102000021")
        .IsTrue(m_size == 16);

      ushort num = 0;

      var bits = new List<bool>(m_bits);
      bits.AddRange(new bool[m_size - m_bits.Count]);
      bits.Reverse();
      for (int i = 0; i < m_size; i++)
      {
        if (bits[i])
          num += (ushort)Math.Pow(2, i);
      }

      return num;
    }

    public UInt32 ToUint32()
    {
      Check
        .That<Assertion>()
        .WithId("710102000022")
        .IsTrue(m_size == 32);

      uint num = 0;

      var bits = new List<bool>(m_bits);
      bits.AddRange(new bool[m_size - m_bits.Count]);
      bits.Reverse();
      for (int i = 0; i < m_size; i++)
      {
        if (bits[i])
          num += (uint)Math.Pow(2, i);
      }

      return num;
    }

    public UInt64 ToUint64()
    {
      Check
        .That<Assertion>()
        .WithId("710102000023")
        .IsTrue(m_size == 64);

      ulong num = 0;

      var bits = new List<bool>(m_bits);
      bits.AddRange(new bool[m_size - m_bits.Count]);
      bits.Reverse();
      for (int i = 0; i < m_size; i++)
      {
        if (bits[i])
          num += (ulong)Math.Pow(2, i);
      }

      return num;
    }

    public IEnumerable<byte> ToBytes()
    {
      var chunks = m_bits.Split(8).ToArray();

      // Only the last chunk can be short. It is refilled in place so every entry in the chunk
      // array holds eight bits.
      IList<bool> lastChunk = chunks.Last();
      if (lastChunk.Count < 8)
      {
        var temp = lastChunk.PadRight(8, false);
        lastChunk.Clear();
        lastChunk.AddRange(temp);
      }

      // Each chunk goes through an 8-bit builder, so it converts with the same
      // first-bit-is-highest order as ToByte.
      return from x in chunks select new BitArrayBuilder(8, x).ToByte();
    }

    public ReadOnlyCollection<bool> Bits {
      // The wrapper views the live list, so bits appended later show through it.
      get { return new ReadOnlyCollection<bool>(m_bits); }
    }
    

    public override string ToString()
    {
      // The first appended bit is leftmost.
      return new string((from b in m_bits select b ? '1' : '0').ToArray());
    }
  }
}
