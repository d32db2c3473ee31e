/*
 * Expires cached data by age. Each hook compares the time since LastUpdate, measured with the
 * injected Clock, against a window chosen by AppState.AppOptions.QuickCacheExpiration, and the
 * plant argument is ignored. A collection expires as soon as any single item is older than the
 * window. With the quick option off or on, the windows are 15 or 2 minutes for single objects and
 * bus errors, 2 hours or 2 minutes for sequences, and 180 or 60 minutes for function steps and
 * settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuanoLin.Mobile.Entities;

namespace QuanoLin.Mobile.Core.Services.CachePolicies
{
	public class SlowCacheExpirationPolicy : CacheExpirationPolicy
	{
		internal SlowCacheExpirationPolicy()
		{
		}

		protected override bool _DoCheckIfEspired(SlpTimeProg data, Plant plant)
		{
            // The comparison is strictly greater. With the quick option off, data updated 15
            // minutes ago is still fresh and data updated 16 minutes ago is expired. A LastUpdate
            // in the future gives a negative span and never expires.
            var expiration = AppState.AppOptions.QuickCacheExpiration ? TimeSpan.FromMinutes(2) : TimeSpan.FromMinutes(15);

            return Clock.UtcNow.Subtract(data.LastUpdate) > expiration;
		}
        protected override bool _DoCheckIfEspired(IEnumerable<FuncStepItem> data, Plant plant)
		{
            var expiration = AppState.AppOptions.QuickCacheExpiration ? TimeSpan.FromMinutes(60) : TimeSpan.FromMinutes(180);
			// Clock.UtcNow is read again for each item, and Any stops at the first old item. For
			// example, items aged 10 and 200 minutes make the whole set expired, since 200 > 180.
			return data.Any(item => Clock.UtcNow.Subtract(item.LastUpdate) > expiration);
		}
        protected override bool _DoCheckIfEspired(IEnumerable<PlantSetting> data, Plant plant)
		{
            var expiration = AppState.AppOptions.QuickCacheExpiration ? TimeSpan.FromMinutes(60) : TimeSpan.FromMinutes(180);
			return data.Any(item => Clock.UtcNow.Subtract(item.LastUpdate) > expiration);
		}
		protected override bool _DoCheckIfEspired(TimeProg data, Plant plant)
		{
			var expiration = AppState.AppOptions.QuickCacheExpiration ? TimeSpan.FromMinutes(2) : TimeSpan.FromMinutes(15);
			return Clock.UtcNow.Subtract(data.LastUpdate) > expiration;
		}
		protected override bool _DoCheckIfEspired(IEnumerable<Sequence> data, Plant plant)
		{
            var expiration = AppState.AppOptions.QuickCacheExpiration ? TimeSpan.FromMinutes(2) : TimeSpan.FromHours(2);
			return data.Any(item => Clock.UtcNow.Subtract(item.LastUpdate) > expiration);
		}
		protected override bool _DoCheckIfEspired(IEnumerable<BusError> data, Plant plant)
		{
            var expiration = AppState.AppOptions.QuickCacheExpiration ? TimeSpan.FromMinutes(2) : TimeSpan.FromMinutes(15);
			return data.Any(item => Clock.UtcNow.Subtract(item.LastUpdate) > expiration);
		}
		protected override bool _DoCheckIfEspired(PlantData data, Plant plant)
		{
			var expiration = AppState.AppOptions.QuickCacheExpiration ? TimeSpan.FromMinutes(2) : TimeSpan.FromMinutes(15);
			return Clock.UtcNow.Subtract(data.LastUpdate) > expiration;
		}
		protected override bool _DoCheckIfEspired(SePlantData data, Plant plant)
		{
			var expiration = AppState.AppOptions.QuickCacheExpiration ? TimeSpan.FromMinutes(2) : TimeSpan.FromMinutes(15);
			return Clock.UtcNow.Subtract(data.LastUpdate) > expiration;
		}
		protected override bool _DoCheckIfEspired(MedPlantData data, Plant plant)
		{
			var expiration = AppState.AppOptions.QuickCacheExpiration ? TimeSpan.FromMinutes(2) : TimeSpan.FromMinutes(15);
			return Clock.UtcNow.Subtract(data.LastUpdate) > expiration;
		}
		protected override bool _DoCheckIfEspired(SlpPlantData data, Plant plant)
		{
			var expiration = AppState.AppOptions.QuickCacheExpiration ? TimeSpan.FromMinutes(2) : TimeSpan.FromMinutes(15);
			return Clock.UtcNow.Subtract(data.LastUpdate) > expiration;
		}
	}
}
