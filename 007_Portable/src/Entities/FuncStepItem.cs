/*
 * Stores one point (X, Y) of a gateway's step curve and exposes it as a temperature and showers
 * pair. Setting GatewayId, Type or X rebuilds Key. Two items on the same gateway and type
 * therefore collide only when their X matches, because Y is not part of the key.
 */
using System;
using UtilsLite;
using UtilsLite.Diagnostics;

namespace QuanoLin.Mobile.Entities
{
  /// <summary>
  /// Represents a single temp-showers definition.
  /// Corresponds to one X,Y point graphically.
  /// </summary>
  public class FuncStepItem : IEntity, IValidatable, IFuncStepItem, ITemperatureVsShowersItem
  {
    private decimal m_x;
    private string m_gatewayId;
    private eFuncStepType m_type;

    public string GatewayId
    {
      get
      {
        return m_gatewayId;
      }
      set
      {
        m_gatewayId = value;
        _UpdateKey();
      }
    }

    public eFuncStepType Type
    {
      get
      {
        return m_type;
      }
      set
      {
        m_type = value;
        _UpdateKey();
      }
    }

    public decimal X
    {
      get
      {
        return m_x;
      }
      set
      {
        m_x = value;
        _UpdateKey();
      }
    }

    public decimal Y
    {
      get;
      set;
    }

    public void Validate()
    {
      // Requires a gateway id, a Y from 0 to 5 inclusive and an X that is not negative.
      Check.That<Invariant>().
        WithId("170614150030").IsNotNullOrEmpty(GatewayId).
        WithId("170614150037").IsTrue(Y >= 0M && Y <= 5M).
        WithId("170614150047").IsTrue(X >= 0M);
    }

    object IEntity.PrimaryKey
    {
      get
      {
        return Key;
      }
    }

    private void _UpdateKey()
    {
      Key = MakeKey(GatewayId, Type, X);
    }
    
    public string Key { get; set; }

    /// <summary>
    /// The temperature is appended through decimal's default conversion, which keeps trailing
    /// zeros. X values of 40.0 and 40 compare equal but give different keys.
    /// </summary>
    public static string MakeKey(string gatewayId, eFuncStepType type, decimal temperature)
    {
      return (gatewayId ?? String.Empty).Trim() + "|" + EnumUtils.DeclaredName(type) + "|" + temperature;
    }

    public DateTime LastUpdate { get; set; }

    decimal ITemperatureVsShowersItem.Temperature
    {
      get { return X; }
    }

    int ITemperatureVsShowersItem.Showers
    {
      // The cast truncates toward zero, so a Y of 2.7 reports 2 showers.
      get { return (int) Y; }
    }
  }
}
