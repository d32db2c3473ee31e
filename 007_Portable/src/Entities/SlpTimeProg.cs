/*
 * Weekly time program attached to one gateway. The gateway id, kept in a plain backing field, is
 * both the primary key and the value Validate requires. Clone copies LastUpdate and the id, and
 * takes WeeklyPlan.Clone() rather than the same plan reference.
 */
using System;
using BrineNex.Common.TimeProg;
using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Extensions;

namespace QuanoLin.Mobile.Entities
{
  public class SlpTimeProg : IEntity, IValidatable, ICloneable
  {
    private string m_gatewayId;

    public void Validate()
    {
      Check.That<Invariant>().WithId("181022115231").IsNotNullOrEmpty(GatewayId, true);
    }

    object IEntity.PrimaryKey
    {
      get
      {
        return m_gatewayId;
      }
    }

    public System.DateTime LastUpdate { get; set; }

    public string GatewayId
    {
      get
      {
        return m_gatewayId;
      }
      set
      {
        m_gatewayId = value;
      }
    }

    public WeeklyPlan WeeklyPlan { get; set; }

    public SlpTimeProg Clone()
    {
      return new SlpTimeProg
      {
        LastUpdate = LastUpdate,
        GatewayId = m_gatewayId,
        WeeklyPlan = WeeklyPlan.Clone()
      };
    }

    object ICloneable.Clone()
    {
      return Clone();
    }
  }
}
