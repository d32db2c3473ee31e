/*
 * Treats cached data as expired only when it is absent. Each overload returns true for null, and
 * the collection overloads also return true for an empty sequence. There is no age check, no plant
 * lookup and no injected dependency, since the class implements ICacheExpirationPolicy directly.
 */
using QuanoLin.Mobile.Entities;
using System.Collections.Generic;
using UtilsLite.Extensions;

namespace QuanoLin.Mobile.Core.Services.CachePolicies
{
	public class MissingCacheExpirationPolicy : ICacheExpirationPolicy
	{
		#region ICacheExpirationPolicy implementation

		public bool IsExpired(PlantData data)
		{
			return data == null;
		}
		/// <summary>
		/// Any non-empty collection counts as fresh, however old its items are.
		/// </summary>
		public bool IsExpired(IEnumerable<BusError> data)
		{
			return data.IsNullOrEmpty();
		}
		public bool IsExpired(IEnumerable<Sequence> data)
		{
			return data.IsNullOrEmpty();
		}
		public bool IsExpired(TimeProg data)
		{
			return data == null;
		}
		public bool IsExpired(IEnumerable<PlantSetting> data)
		{
			return data.IsNullOrEmpty();
		}
		public bool IsExpired(SePlantData data)
		{
			return data == null;
		}
		public bool IsExpired(IEnumerable<FuncStepItem> data)
		{
			return data.IsNullOrEmpty();
		}
		public bool IsExpired(MedPlantData data)
		{
			return data == null;
		}
		public bool IsExpired(SlpPlantData data)
		{
			return data == null;
		}
		public bool IsExpired(SlpTimeProg data)
		{
			return data == null;
		}
		#endregion
	}
}
