/*
 * Snapshot of one plant's water-heating state, keyed by its gateway id, with constants for the
 * minimum setpoint and the idle temperature. Validate requires a gateway id and a Mode that
 * EnumHelper recognises. Clone builds a new instance property by property, and the ICloneable
 * version forwards to it and returns the result as object.
 */
using System;
using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Extensions;
// ReSharper disable RedundantNameQualifier
// ReSharper disable PermanentInternalException
// ReSharper disable InconsistentNaming
// ReSharper disable ArrangeTypeModifiers

namespace QuanoLin.Mobile.Entities
{
  public class MedPlantData : IEntity, IValidatable, ICloneable
  {
    public const decimal MinSetpointTemperature = 40;
    public const decimal IdleTemperature = 16;
    /// <summary>
    /// A fixed negative span of -999 minutes, kept apart from any zero or positive remaining time.
    /// </summary>
    public static readonly TimeSpan UndefinedRemainingTime = TimeSpan.FromMinutes(-999);

    public string GatewayId { get; set; }
    public bool On { get; set; }
    public decimal WaterTemperature { get; set; }
    public eMedPlantMode Mode { get; set; }
    public decimal ProcessedRequestedTemperature { get; set; }
    public decimal RequestedTemperature { get; set; }
    public bool AntilegionellaRunning { get; set; }
    public bool HeatRequest { get; set; }
    public TimeSpan RemainingTime { get; set; }
    public bool EcoActive { get; set; }
    public int AvailableShowers { get; set; }
    public bool PowerOptionOn { get; set; }

    public void Validate()
    {
      Check.That<Invariant>().
        WithId("170710183836").IsNotNullOrEmpty(GatewayId).
        WithId("170710183839").IsTrue(EnumHelper<eMedPlantMode>.Contains(Mode));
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
    /// Every property declared in this class is copied. A property added later must also be added
    /// to this initializer, or clones will carry its default value.
    /// </summary>
    public MedPlantData Clone()
    {
      return new MedPlantData
      {
        Mode = Mode,
        ProcessedRequestedTemperature = ProcessedRequestedTemperature,
        RequestedTemperature = RequestedTemperature,
        On = On,
        GatewayId = GatewayId,
        LastUpdate = LastUpdate,
        AntilegionellaRunning = AntilegionellaRunning,
        HeatRequest = HeatRequest,
        WaterTemperature = WaterTemperature,
        RemainingTime = RemainingTime,
        EcoActive = EcoActive,
        AvailableShowers = AvailableShowers,
        PowerOptionOn = PowerOptionOn
      };
    }

    object ICloneable.Clone()
    {
      return Clone();
    }
  }
}
