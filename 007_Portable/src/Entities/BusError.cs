/*
 * Holds one fault record reported for a gateway, identified by a composite string key. Each setter
 * of the four key parts (gateway id, UTC timestamp, fault index and multiplicity) stores the value
 * and then rebuilds Key through MakeKey. Because of this, Key matches the current parts in
 * whatever order they are set. The explicit IEntity.PrimaryKey returns that Key.
 */
using System;
using UtilsLite;
using UtilsLite.Extensions;
// ReSharper disable InconsistentNaming
// ReSharper disable ArrangeTypeModifiers
// ReSharper disable ArrangeStaticMemberQualifier
// ReSharper disable ArrangeThisQualifier

namespace QuanoLin.Mobile.Entities
{
  public class BusError : IEntity, IValidatable
  {
    private string m_gatewayId;
    private DateTime m_utcTimestamp;
    private int m_faultIndex;
    private int m_multiplicity;

    private void _UpdateKey()
    {
      Key = MakeKey(GatewayId, UtcTimestamp, FaultIndex, Multiplicity);
    }

    /// <summary>
    /// The public setter allows direct assignment, but the next change to any key part overwrites
    /// the assigned value.
    /// </summary>
    public string Key { get; set; }

    /// <summary>
    /// Builds "gateway|ticks|index|multiplicity" from a trimmed id, and a null id becomes empty.
    /// For example, " GW1 " with ticks 100, index 3 and multiplicity 1 yields "GW1|100|3|1".
    /// </summary>
    public static string MakeKey(string gatewayId, DateTime utcTimestamp, int faultIndex, int multiplicity)
    {
      return
          (gatewayId ?? String.Empty).Trim() +
          "|" + utcTimestamp.Ticks +
          "|" + faultIndex +
          "|" + multiplicity;
    }

    public void Validate()
    {}

    public DateTime LastUpdate { get; set; }
    public string GatewayId
    {
      get { return m_gatewayId; }
      set
      {
        m_gatewayId = value;
        _UpdateKey();
      }
    }
    public DateTime UtcTimestamp
    {
      get { return m_utcTimestamp; }
      set
      {
        m_utcTimestamp = value;
        _UpdateKey();
      }
    }
    public int FaultIndex
    {
      get { return m_faultIndex; }
      set
      {
        m_faultIndex = value;
        _UpdateKey();
      }
    }
    public int Multiplicity
    {
      get { return m_multiplicity; }
      set
      {
        m_multiplicity = value;
        _UpdateKey();
      }
    }
    public string FaultCode { get; set; }
    public int Priority { get; set; }
    public string ErrorDescription { get; set; }
    public bool IsResettable { get; set; }
    public bool IsBlocking { get; set; }

    object IEntity.PrimaryKey { get { return Key; } }
  }
}
