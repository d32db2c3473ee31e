/*
 * State snapshot of one plant keyed by gateway id, covering comfort and reduced temperatures,
 * plant and operative modes, heat-pump state and an optional holiday end. Validate checks only the
 * gateway id and PlantMode. Clone copies each property into a new instance, and the ICloneable
 * member forwards to it.
 */
using System;
using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Extensions;

namespace QuanoLin.Mobile.Entities
{
  public class SlpPlantData : IEntity, IValidatable, ICloneable
  {
    public string GatewayId { get; set; }
    public bool On { get; set; }
    public bool BoostOn { get; set; }
    public decimal WaterTemperature { get; set; }
    public decimal ComfortTemperature { get; set; }
    public decimal ReducedTemperature { get; set; }
    public decimal ProcessedRequestedTemperature { get; set; }
    public eSlpPlantMode PlantMode { get; set; }
    public eSlpOperativeMode OperativeMode { get; set; }
    public eSlpHpState HpState { get; set; }
    public DateTime? HolidayUntil { get; set; }

    public void Validate()
    {
      Check.That<Invariant>().
        WithId("181019122937").IsNotNullOrEmpty(GatewayId).
        WithId("181019122941").IsTrue(EnumHelper<eSlpPlantMode>.Contains(PlantMode));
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
    /// All twelve properties are copied. A new property must be added here too, or clones will get
    /// its default value.
    /// </summary>
    public SlpPlantData Clone()
    {
      return new SlpPlantData
      {
        PlantMode = PlantMode,
        ComfortTemperature = ComfortTemperature,
        ReducedTemperature = ReducedTemperature,
        On = On,
        GatewayId = GatewayId,
        LastUpdate = LastUpdate,
        WaterTemperature = WaterTemperature,
        OperativeMode = OperativeMode,
        HolidayUntil = HolidayUntil,
        BoostOn = BoostOn,
        HpState = HpState,
        ProcessedRequestedTemperature = ProcessedRequestedTemperature
      };
    }

    object ICloneable.Clone()
    {
      return Clone();
    }
  }
}
