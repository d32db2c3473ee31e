/*
 * Builds and caches one WHE calculator per gateway id, from the gateway's plant type, its function
 * step items and a heat rate setting read from the database. The constructor subscribes to the
 * database's entity events. Any added, changed or removed plant setting or function step item
 * evicts that gateway's cached calculator, so the next Create rebuilds it.
 */
using System;
using System.Collections.Generic;
using QuanoLin.Mobile.Entities;
using QuanoLin.Mobile.Entities.Repos;
using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Extensions;
using UtilsLite.Patterns;

namespace QuanoLin.Mobile.Core.Services
{
  public class WheCalculatorFactory : IWheCalculatorFactory
  {
    public readonly Injectable<IDatabase> Database = new Injectable<IDatabase>();
    /// <summary>
    /// Keyed by gateway id and only touched under lock (m_cache), shared by Create and the event
    /// handler.
    /// </summary>
    private readonly Dictionary<string, IWheCalculator> m_cache = new Dictionary<string, IWheCalculator>();

    public WheCalculatorFactory()
    {
      // The injected database must already resolve here, because subscription happens during
      // construction.
      Database._.EntityAdded += _Handle_DataBase_AnyEntityEvent;
      Database._.EntityChanged += _Handle_DataBase_AnyEntityEvent;
      Database._.EntityRemoved += _Handle_DataBase_AnyEntityEvent;
    }

    private void _Handle_DataBase_AnyEntityEvent(object sender, EventArgs<IEntity> e)
    {
      var plantSetting = e.Value as PlantSetting;
      if(plantSetting != null)
      {
        lock (m_cache)
        {
          m_cache.Remove(plantSetting.GatewayId);
        }
      }
      var funcStepItem = e.Value as FuncStepItem;
      if (funcStepItem != null)
      {
        lock (m_cache)
        {
          m_cache.Remove(funcStepItem.GatewayId);
        }
      }
    }

    public IWheCalculator Create(string gatewayId)
    {
      Check.That<PreCondition>().WithId("170621121647").IsNotNullOrEmpty(gatewayId, true);
      lock (m_cache)
      {
        // Lookup and insertion share the lock that eviction takes.
        return m_cache.GetValueOrAdd(gatewayId, () => _CreateInstance(gatewayId));
      }
    }

    private WheCalculator _CreateInstance(string gatewayId)
    {
      var plant = Database._.Plants.Get(gatewayId);
      var funcStepItems = Database._.FuncStepItems.Where(gatewayId);
      decimal heatRate;
      // LdShpData reads the heating heat rate, the three other listed types share the SLP heat
      // rate, and any other type throws.
      switch (plant.WheType)
      {
      case eWheType.LdShpData:
        heatRate = Database._.PlantSettings.Get(gatewayId, ePlantSettingId.LdShpHeatRateHeat).Value;
        break;
      case eWheType.SlpData:
      case eWheType.BabaData:
      case eWheType.SimData:
        heatRate = Database._.PlantSettings.Get(gatewayId, ePlantSettingId.SlpHeatRate).Value;
        break;
      default:
        throw new ArgumentOutOfRangeException();
      }
      return new WheCalculator(funcStepItems, heatRate);
    }
  }
}
