/*
 * Snapshot of one plant's water-heating state, including a boost setpoint, keyed by its gateway
 * id. Validate requires a gateway id and a Mode that EnumHelper recognises. Clone copies the
 * properties one by one into a new instance, and the ICloneable member forwards to it. The two
 * constants give the minimum setpoint and the idle temperature.
 */
using System;
using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Extensions;
// ReSharper disable RedundantNameQualifier
// ReSharper disable InconsistentNaming
// ReSharper disable ArrangeTypeModifiers

namespace QuanoLin.Mobile.Entities
{
  public class SePlantData : IEntity, IValidatable, ICloneable
  {
    public const decimal MinSetpointTemperature = 40;
    public const decimal IdleTemperature = 16;

    public string GatewayId { get; set; }
    public bool On { get; set; }
    public decimal WaterTemperature { get; set; }
    public eSePlantMode Mode { get; set; }
    public decimal ProcessedRequestedTemperature { get; set; }
    public decimal RequestedTemperature { get; set; }
    public decimal BoostRequestedTemperature { get; set; }
    public bool AntilegionellaRunning { get; set; }
    public bool HeatRequest { get; set; }
    public int AvailableShowers { get; set; }

    public void Validate()
    {
      Check.That<Invariant>().
        WithId("170614122949").IsNotNullOrEmpty(GatewayId).
        WithId("170614122952").IsTrue(EnumHelper<eSePlantMode>.Contains(Mode));
    }

    object IEntity.PrimaryKey
    {
      get
      {
        return GatewayId;
      }
    }

    public DateTime LastUpdate { get; set; }

    /// <summary>
    /// All eleven properties declared here are copied. A property added later needs a line in this
    /// initializer, or clones will hold its default value.
    /// </summary>
    public SePlantData Clone()
    {
      return new SePlantData
      {
        Mode = Mode,
        ProcessedRequestedTemperature = ProcessedRequestedTemperature,
        RequestedTemperature = RequestedTemperature,
        BoostRequestedTemperature = BoostRequestedTemperature,
        On = On,
        GatewayId = GatewayId,
        LastUpdate = LastUpdate,
        AntilegionellaRunning = AntilegionellaRunning,
        HeatRequest = HeatRequest,
        WaterTemperature = WaterTemperature,
        AvailableShowers = AvailableShowers
      };
    }

    object ICloneable.Clone()
    {
      return Clone();
    }
  }
}
