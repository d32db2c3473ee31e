/*
 * Decides whether cached plant data of ten kinds must be fetched again. ICacheExpirationPolicy has
 * one IsExpired overload per kind, and CacheExpirationPolicy implements every overload the same
 * way. Null or empty input counts as expired at once. Otherwise the Plant for the data's GatewayId
 * is loaded from Database, and both are passed to the matching abstract _DoCheckIfEspired that a
 * subclass supplies. Subclasses read AppState, Database and Clock through injectable fields, and
 * four shared policy instances are exposed as static fields for callers to pick from.
 */
using System.Collections.Generic;
using System.Linq;
using QuanoLin.Mobile.Entities;
using UtilsLite.Patterns;
using QuanoLin.Mobile.Entities.Repos;
using UtilsLite;
using UtilsLite.Extensions;

namespace QuanoLin.Mobile.Core.Services.CachePolicies
{
	public interface ICacheExpirationPolicy
	{
		bool IsExpired(PlantData data);
		bool IsExpired(IEnumerable<BusError> data);
		bool IsExpired(IEnumerable<Sequence> data);
		bool IsExpired(TimeProg data);
		bool IsExpired(IEnumerable<PlantSetting> data);
		bool IsExpired(SePlantData data);
		bool IsExpired(IEnumerable<FuncStepItem> data);
		bool IsExpired(MedPlantData data);
		bool IsExpired(SlpPlantData data);
		bool IsExpired(SlpTimeProg data);
	}

	public abstract class CacheExpirationPolicy : InjectableBase, ICacheExpirationPolicy
	{
		/// <summary>
		/// These shared instances are created once, at type initialisation. Missing implements the
		/// interface directly and does not go through this base class.
		/// </summary>
		public static readonly ICacheExpirationPolicy AlwaysExpired = new AlwaysExpiredCacheExpirationPolicy();
		public static readonly ICacheExpirationPolicy Default = new DefaultCacheExpirationPolicy();
		public static readonly ICacheExpirationPolicy Slow = new SlowCacheExpirationPolicy();
		public static readonly ICacheExpirationPolicy Missing = new MissingCacheExpirationPolicy();

		/// <summary>
		/// The AppState, Database and Clock properties below read through these fields on every
		/// access rather than keeping a copy.
		/// </summary>
		public readonly Injectable<ReadOnlyAppState> InjectAppState = new Injectable<ReadOnlyAppState>();
		public readonly Injectable<IDatabase> InjectDatabase = new Injectable<IDatabase>();
		public readonly Injectable<IClock> InjectClock = new Injectable<IClock>();

		protected CacheExpirationPolicy()
		{
		}

		public ReadOnlyAppState AppState
		{
			get { return InjectAppState._; }
		}

		public IDatabase Database
		{
			get { return InjectDatabase._; }
		}

		public IClock Clock
		{
			get { return InjectClock._; }
		}

		/// <summary>
		/// Null returns expired without touching Database, so subclasses never receive a null
		/// PlantData. The plant lookup still runs for subclasses that ignore the plant.
		/// </summary>
		public bool IsExpired(PlantData data)
		{
			if (data == null)
			{
				return true;
			}

			var plant = Database.Plants.Get(data.GatewayId);
			return _DoCheckIfEspired(data, plant);
		}
		/// <summary>
		/// For collections, null or empty counts as expired, and only the first item's GatewayId
		/// selects the plant passed on. For example, three BusError items all reach the subclass
		/// with the plant of item one.
		/// </summary>
		public bool IsExpired(IEnumerable<BusError> data)
		{
			if (data.IsNullOrEmpty())
			{
				return true;
			}

			var plant = Database.Plants.Get(data.First().GatewayId);
			return _DoCheckIfEspired(data, plant);
		}
		public bool IsExpired(IEnumerable<Sequence> data)
		{
			if (data.IsNullOrEmpty())
			{
				return true;
			}

			var plant = Database.Plants.Get(data.First().GatewayId);
			return _DoCheckIfEspired(data, plant);
		}
		public bool IsExpired(TimeProg data)
		{
			if (data == null)
			{
				return true;
			}

			var plant = Database.Plants.Get(data.GatewayId);
			return _DoCheckIfEspired(data, plant);
		}
		public bool IsExpired(IEnumerable<PlantSetting> data)
		{
			if (data.IsNullOrEmpty())
			{
				return true;
			}

			var plant = Database.Plants.Get(data.First().GatewayId);
			return _DoCheckIfEspired(data, plant);
		}
		public bool IsExpired(SePlantData data)
		{
			if (data == null)
			{
				return true;
			}

			var plant = Database.Plants.Get(data.GatewayId);
			return _DoCheckIfEspired(data, plant);
		}
		public bool IsExpired(IEnumerable<FuncStepItem> data)
		{
			if (data.IsNullOrEmpty())
			{
				return true;
			}

			var plant = Database.Plants.Get(data.First().GatewayId);
			return _DoCheckIfEspired(data, plant);
		}
		public bool IsExpired(MedPlantData data)
		{
			if (data == null)
			{
				return true;
			}

			var plant = Database.Plants.Get(data.GatewayId);
			return _DoCheckIfEspired(data, plant);
		}
		public bool IsExpired(SlpPlantData data)
		{
			if (data == null)
			{
				return true;
			}

			var plant = Database.Plants.Get(data.GatewayId);
			return _DoCheckIfEspired(data, plant);
		}
		public bool IsExpired(SlpTimeProg data)
		{
			if (data == null)
			{
				return true;
			}

			var plant = Database.Plants.Get(data.GatewayId);
			return _DoCheckIfEspired(data, plant);
		}
		
		/// <summary>
		/// These are the subclass hooks, one per data kind. The public overloads call them only
		/// with non-null data, and with at least one item for collections.
		/// </summary>
		protected abstract bool _DoCheckIfEspired(SlpTimeProg data, Plant plant);
		protected abstract bool _DoCheckIfEspired(IEnumerable<FuncStepItem> data, Plant plant);
		protected abstract bool _DoCheckIfEspired(IEnumerable<PlantSetting> data, Plant plant);
		protected abstract bool _DoCheckIfEspired(TimeProg data, Plant plant);
		protected abstract bool _DoCheckIfEspired(IEnumerable<Sequence> data, Plant plant);
		protected abstract bool _DoCheckIfEspired(IEnumerable<BusError> data, Plant plant);
		protected abstract bool _DoCheckIfEspired(PlantData data, Plant plant);
		protected abstract bool _DoCheckIfEspired(SePlantData data, Plant plant);
		protected abstract bool _DoCheckIfEspired(MedPlantData data, Plant plant);
		protected abstract bool _DoCheckIfEspired(SlpPlantData data, Plant plant);
	}
}
