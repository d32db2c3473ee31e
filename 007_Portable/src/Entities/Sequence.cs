/*
 * Series of decimal Y values for a gateway, starting at FirstXValue and identified by gateway,
 * period and kind. Setting any of those three rebuilds Key. Sum combines two series of the same
 * period, element by element, into a new Sequence and leaves both inputs unchanged.
 */
using System;
using System.Collections.Generic;
using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Extensions;

namespace QuanoLin.Mobile.Entities
{
  public class Sequence : IEntity, IValidatable
  {
    /// <summary>
    /// YValues starts empty rather than null, so Sum can read Count on a fresh instance.
    /// </summary>
    public Sequence()
    {
      YValues = new List<decimal>();
    }

    public string Key { get; set; }

    private void _UpdateKey()
    {
      Key = MakeKey(GatewayId, Period, Kind);
    }

    /// <summary>
    /// Builds "gateway|period|kind" from the trimmed id and the declared enum names. A null id
    /// gives an empty first part.
    /// </summary>
    public static string MakeKey(string gatewayId, eSequencePeriod period, eSequenceKind kind)
    {
      return (gatewayId ?? string.Empty).Trim() + "|" + EnumUtils.DeclaredName(period) + "|" + EnumUtils.DeclaredName(kind);
    }

    public void Validate()
    {
      Check.That<Invariant>().
        WithId("150112092850").IsNotNullOrEmpty(GatewayId).
        WithId("150112092908").IsTrue(EnumHelper<eSequenceKind>.Contains(Kind)).
        WithId("150112092937").IsTrue(EnumHelper<eSequencePeriod>.Contains(Period));
    }

    object IEntity.PrimaryKey
    {
      get
      {
        return Key;
      }
    }

    public DateTime LastUpdate { get; set; }

    /// <remarks>Key component</remarks>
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

    /// <remarks>Key component</remarks>
    public eSequenceKind Kind
    {
      get
      {
        return m_kind;
      }
      set
      {
        m_kind = value;
        _UpdateKey();
      }
    }

    /// <remarks>Key component</remarks>
    public eSequencePeriod Period
    {
      get
      {
        return m_period;
      }
      set
      {
        m_period = value;
        _UpdateKey();
      }
    }

    public IList<decimal> YValues { get; set; }
    public DateTime FirstXValue { get; set; }

    /// <summary>
    /// Requires a non-null other sequence whose Period equals this one's.
    /// </summary>
    public Sequence Sum(Sequence other)
    {
      Check.That<PreCondition>().
        WithId("170710131603").IsNotNull(other).
        WithId("170710131617").IsTrue(Period == other.Period);

      // Pairs are added only up to the shorter list, so [1, 2, 3] plus [10, 20] gives [11, 22].
      int n = Math.Min(YValues.Count, other.YValues.Count);
      List<decimal> newValues = new List<decimal>(n);
      for (int i = 0; i < n; i++)
      {
        newValues.Add(YValues[i] + other.YValues[i]);
      }

      // The result keeps this instance's gateway and FirstXValue, ignores those of the other
      // sequence, and takes EnumHelper's Invalid value as its Kind.
      var result = new Sequence
      {
        GatewayId = GatewayId,
        Period = Period,
        Kind = EnumHelper<eSequenceKind>.Invalid,
        FirstXValue = FirstXValue,
        YValues = newValues
      };
      result._UpdateKey();
      return result;
    }

    private string m_gatewayId;
    private eSequenceKind m_kind;
    private eSequencePeriod m_period;
  }
}
