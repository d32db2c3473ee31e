/*
 * Reads a gateway's NET_WheMarket plant setting to tell which market the plant belongs to.
 */
using QuanoLin.Mobile.Entities;
using QuanoLin.Mobile.Entities.Repos;
using System;
using UtilsLite.Patterns;

namespace QuanoLin.Mobile.Core.Services
{
	public class MarketService : IMarketService
	{
		readonly Injectable<IDatabase> Database = new Injectable<IDatabase>();

		public bool IsIndiaMarket(string gatewayId)
		{
			// A missing setting yields false, so an unconfigured gateway counts as neither market.
			var setting = Database.V.PlantSettings.TryGet(gatewayId, ePlantSettingId.NET_WheMarket);
			return setting != null && setting.ValueAs<eWheMarket>() == eWheMarket.TwentyFour;
		}

		public Boolean IsRussiaMarket(String gatewayId)
		{
			var setting = Database.V.PlantSettings.TryGet(gatewayId, ePlantSettingId.NET_WheMarket);
			if (setting == null)
				return false;
			// Gives the same result as the null-guarded expression in IsIndiaMarket, checking for
			// the TwentyTwo value instead.
			return setting.ValueAs<eWheMarket>() == eWheMarket.TwentyTwo;
		}
	}
}
