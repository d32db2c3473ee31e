/*
 * Keeps one shared, name-sorted list of countries fetched from the geoname proxy and hands out
 * copies of it. EnsureReadyAsync warms the list in the background with a 3000 timeout, while
 * Countries fills it on demand with the caller's token. Whenever the list is still empty,
 * Countries builds one from CountryHelper instead. Demo mode never calls the proxy. Every read and
 * write of m_cache happens under a lock on the list itself.
 */
using BrineNex.Common.Communications.Models;
using QuanoLin.Mobile.Communications.Proxies;
using QuanoLin.Mobile.Core.Infrastructure;
using System;
using System.Threading;
using System.Threading.Tasks;
using UtilsLite;
using UtilsLite.Extensions;
using UtilsLite.Infrastructure;
using System.Linq;
using System.Collections.Generic;
using UtilsLite.Patterns;
using QuanoLin.Mobile.Entities;

namespace QuanoLin.Mobile.Core.Services
{
	public class CountryCache : Singleton<CountryCache>
	{
		#region Properties

		public readonly Injectable<IGeonameProxy> GeonameProxy = new Injectable<IGeonameProxy>();

		public readonly Injectable<ReadOnlyAppState> AppState = new Injectable<ReadOnlyAppState>();

		public readonly Injectable<IAppEnvironment> AppEnvironment = new Injectable<IAppEnvironment>();

		readonly string m_culture = string.Empty;

		readonly List<CountryDTO> m_cache = new List<CountryDTO>();

		#endregion Properties

		#region C-Tor

		CountryCache()
		{
		}

		#endregion C-Tor

		#region Methods

		/// <summary>
		/// Being async void, the caller cannot await this or see its errors, so every failure is
		/// caught here: timeouts and an unreachable network are silently dropped, and other errors
		/// go to ExceptionManager.
		/// </summary>
		public async void EnsureReadyAsync()
		{
			if (!AppState.V.DemoMode)
			{
				bool isEmpty;
				// The lock covers only this read and is released before the await, so the list is
				// never locked while the network call runs.
				lock (m_cache)
					isEmpty = m_cache.IsEmpty();

				var culture = AppEnvironment.V.SystemCulture;
				if (isEmpty || culture.Name != m_culture)
				{
					try
					{
						// WithTimeout gets 3000 here, which bounds the background fetch instead of
						// relying on a caller's token.
						var tokenSource = new CancellationTokenSource().WithTimeout(3000);
						var results = await GeonameProxy.V.Countries(AppState.V.AuthToken, culture, tokenSource.Token);
						// A failed or empty reply leaves the current list as it is rather than
						// wiping it.
						if (results.Success && results.Result.Any())
						{
							lock (m_cache)
							{
								m_cache.Clear();
								m_cache.AddRange(results.Result.OrderBy(x => x.DisplayName));
							}
						}
					}
					catch (TaskCanceledException) { }
					catch (InternetUnreachableException) { }
					catch (Exception exc) { ExceptionManager.Manage(exc); }
				}
			}
		}

		/// <summary>
		/// Cancellation and network errors are swallowed here too, so the method still returns
		/// either the cached list or the fallback built below.
		/// </summary>
		public async Task<List<CountryDTO>> Countries(CancellationToken token)
		{
			bool isEmpty;
			lock (m_cache)
				isEmpty = m_cache.IsEmpty();

			var culture = AppEnvironment.V.SystemCulture;
			if (isEmpty || culture.Name != m_culture)
			{
				if (!AppState.V.DemoMode)
				{
					try
					{
						var results = await GeonameProxy.V.Countries(AppState.V.AuthToken, culture, token);
						if (results.Success && results.Result.Any())
						{
							lock (m_cache)
							{
								m_cache.Clear();
								m_cache.AddRange(results.Result.OrderBy(x => x.DisplayName));
							}
						}
					}
					catch (TaskCanceledException) { }
					catch (InternetUnreachableException) { }
					catch (Exception exc) { ExceptionManager.Manage(exc); }
				}
			}

			// If nothing was cached, for example in demo mode or after a failed fetch, the list is
			// built from CountryHelper.EnabledCountries and sorted by DisplayName. Otherwise each
			// entry is cloned, so callers cannot change the shared list.
			lock (m_cache)
				return m_cache.IsEmpty() ?
					CountryHelper.EnabledCountries()
						.Select(x => new CountryDTO()
						{
							EnteringAddressEnabled = CountryHelper.IsAddressRequired(x),
							EnteringCityEnabled = CountryHelper.IsCityRequired(x),
							Code = CountryHelper.TwoLettersCode(x),
							DisplayName = x.ToString()
						}).OrderBy(x => x.DisplayName).ToList() :
					m_cache.Select(x => x.CloneMe()).ToList();
		}

		#endregion Methods

		#region Factory

		/// <summary>
		/// Creates the instance through the private constructor.
		/// </summary>
		protected class Factory : IFactory
		{
			public CountryCache Create()
			{
				return new CountryCache();
			}
		}

		#endregion Factory
	}
}
