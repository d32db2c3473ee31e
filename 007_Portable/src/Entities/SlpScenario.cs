/*
 * Named weekly schedule built on the shared time-program types, keyed by Name, with two reserved
 * names. Validate checks only that a name is present and that the plan is non-null.
 */
using System;
using BrineNex.Common.TimeProg;
using UtilsLite;
using UtilsLite.Diagnostics;

namespace QuanoLin.Mobile.Entities
{
  public class SlpScenario : IEntity, IValidatable
  {
    public const string Daily = "__Daily__";
    public const string Night = "__Night__";

    public string Name { get; set; }
    public System.DateTime LastUpdate { get; set; }

    public void Validate()
    {
      Check.That<Invariant>().
        WithId("181025104820").IsNotNullOrEmpty(Name);
      Check.That<Invariant>().
        WithId("181025104827").IsNotNull(WeeklyPlan);
    }

    object IEntity.PrimaryKey
    {
      get
      {
        return Name;
      }
    }

    public WeeklyPlan WeeklyPlan { get; set; }
    public bool UserDefined { get; set; }
    public int Hash { get; set; }
  }
}
