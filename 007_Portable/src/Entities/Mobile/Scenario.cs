/*
 * Named weekly schedule whose Name serves as its primary key, with two reserved preset names.
 * Validate requires a name and a weekly plan, and checks the plan for null before calling the
 * plan's own Validate.
 */
using System;
using QuanoLin.Common.TimeProg;
using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Extensions;
// ReSharper disable RedundantNameQualifier
// ReSharper disable ArrangeTypeModifiers


namespace QuanoLin.Mobile.Entities
{
    public class Scenario : IEntity, IValidatable
    {
        public const string Preset1 = "__Preset1__";
        public const string Preset2 = "__Preset2__";

        public string Name { get; set; }
        public System.DateTime LastUpdate { get; set; }

        public void Validate()
        {
            Check.That<Invariant>().WithId("710201001711").IsNotNullOrEmpty(Name);
            Check.That<Invariant>().WithId("710201001712").IsNotNull(WeeklyPlan);
            WeeklyPlan.Validate();
        }

        object IEntity.PrimaryKey
        {
            get
            {
                return Name;
            }
        }

        public QuanoLin.Common.TimeProg.WeeklyPlan WeeklyPlan { get; set; }
        public bool UserDefined { get; set; }
        public int Hash { get; set; }
    }
}
