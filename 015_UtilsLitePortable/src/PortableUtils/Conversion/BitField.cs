/*
 * Maps names to bit masks so a ulong can be read as named flags and rebuilt from them. The mask
 * dictionary drives ToDictionary, IsFlagged and ToUint64. An optional second dictionary groups
 * several masks under one name so GetSequenceValue can read them as a small number. GetFlaggedBits
 * turns a value or a name-to-bool dictionary into the set of names marked true.
 */
using System;
using System.Collections.Generic;
using UtilsLite.Collections;
using UtilsLite.Diagnostics;
using UtilsLite.Extensions;

namespace UtilsLite
{
  public class BitField<TName>
  {
    // name and decimal value
    private readonly IDictionary<TName, ulong> m_reverseMap;

    // sequences or groups of bit coupled toghter, like versions which requires multiple bits.
    // name              and unmanaged list(uint) of sequence bits
    private readonly IDictionary<TName, IList<ulong>> m_sequenceMap;

    internal BitField(IDictionary<TName, ulong> map) : this(map, null)
    {}

    internal BitField(IDictionary<TName, ulong> map, IDictionary<TName, IList<ulong>> sequenceMap)
    {
      Check
        .That<PreCondition>()
        .WithId("710102000024")
        .IsNotNull(map);

      m_reverseMap = map.Clone();

      // Without a sequence map the field stays null, so GetSequenceValue is usable only when one
      // was passed.
      if (sequenceMap != null)
        m_sequenceMap = sequenceMap.Clone();
    }

    public ulong GetSequenceValue(TName name, ulong value)
    {
      Check
        .That<PreCondition>()
        .WithId("710102000025")
        .IsNotNull(name);

      Check
        .That<PreCondition>()
        .WithId("710102000026")
        .IsTrue(m_sequenceMap.ContainsKey(name));

      Check
        .That<Assertion>()
        .WithId("710102000027")
        .IsNotNull(m_sequenceMap);

      int i = 0;
      ulong returnValue = 0;

      // Mask k in the list becomes bit k of the result: masks {0x10, 0x20} with value 0x30 give 1
      // + 2 = 3, with value 0x20 they give 2.
      foreach (ulong item in m_sequenceMap[name])
      {
        if ((value & item) == item)
          returnValue += (ulong)Math.Pow(2, i);
        
        i++;
      }

      return returnValue;
    }

    public Set<TName> GetFlaggedBits(ulong value)
    {
      IDictionary<TName, bool> dictionary = ToDictionary(value);
      return GetFlaggedBits(dictionary);
    }

    public Set<TName> GetFlaggedBits(IDictionary<TName, bool> dictionary)
    {
      Check
        .That<PreCondition>()
        .WithId("710102000028")
        .IsNotNull(dictionary);

      var returnValue = new Set<TName>();
      foreach (KeyValuePair<TName, bool> keyValuePair in dictionary)
      {
        if (keyValuePair.Value)
          returnValue.Add(keyValuePair.Key);
      }

      return returnValue;
    }

    public IDictionary<TName, bool> ToDictionary(ulong value)
    {
      var dictionary = new Dictionary<TName, bool>();
      foreach (KeyValuePair<TName, ulong> keyValuePair in m_reverseMap)
      {
        // A mask counts as set only if all its bits are present: mask 0b0110 against value 0b0100
        // gives false.
        bool bit = (value & keyValuePair.Value) == keyValuePair.Value;
        dictionary.Add(keyValuePair.Key, bit);
      }

      return dictionary;
    }

    public ulong ToUint64(IDictionary<TName, bool> value)
    {
      ulong returnValue = 0;
      foreach (KeyValuePair<TName, bool> item in value)
      {
        if ((item.Value == true) &&
            (m_reverseMap.ContainsKey(item.Key)))
        {
          // Masks are summed, which matches OR only when the true names' masks share no bits;
          // masks 0x1 and 0x3 sum to 0x4.
          returnValue += m_reverseMap[item.Key];
        }
      }

      return returnValue;
    }


    public bool IsFlagged(TName name, ulong value)
    {
      Check
        .That<PreCondition>()
        .WithId("710102000029")
        .IsTrue(m_reverseMap.ContainsKey(name));

      ulong flag = m_reverseMap[name];

      // A zero mask always counts as flagged, since value & 0 equals 0.
      return (value & flag) == flag;
    }
  }
}
