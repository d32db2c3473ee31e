/*
 * Forces a refetch: every hook returns true and ignores both data and plant, so the inherited
 * IsExpired reports expired for any kind of data, whether null, empty or fresh. Its constructor is
 * internal, so code outside the assembly reaches it through CacheExpirationPolicy.AlwaysExpired.
 */
using System.Collections.Generic;
using QuanoLin.Mobile.Entities;

namespace QuanoLin.Mobile.Core.Services.CachePolicies
{
	public class AlwaysExpiredCacheExpirationPolicy : CacheExpirationPolicy
	{

		/// <summary>
		/// The Database lookup in the base IsExpired still runs before these hooks, even though its
		/// result is unused.
		/// </summary>
		internal AlwaysExpiredCacheExpirationPolicy()
		{
		}

		protected override bool _DoCheckIfEspired(SlpTimeProg data, Plant plant)
		{
            return true;
		}
		protected override bool _DoCheckIfEspired(IEnumerable<FuncStepItem> data, Plant plant)
		{
			return true;
		}
		protected override bool _DoCheckIfEspired(IEnumerable<PlantSetting> data, Plant plant)
		{
			return true;
		}
		protected override bool _DoCheckIfEspired(TimeProg data, Plant plant)
		{
			return true;
		}
		protected override bool _DoCheckIfEspired(IEnumerable<Sequence> data, Plant plant)
		{
			return true;
		}
		protected override bool _DoCheckIfEspired(IEnumerable<BusError> data, Plant plant)
		{
			return true;
		}
		protected override bool _DoCheckIfEspired(PlantData data, Plant plant)
		{
			return true;
		}
		protected override bool _DoCheckIfEspired(SePlantData data, Plant plant)
		{
			return true;
		}
		protected override bool _DoCheckIfEspired(MedPlantData data, Plant plant)
		{
			return true;
		}
		protected override bool _DoCheckIfEspired(SlpPlantData data, Plant plant)
		{
			return true;
		}

	}
}
