/*
 * Reloads home data for the current gateway by fetching plant data and then bus errors through the
 * plant service, using one cache expiration policy for both calls. The bus-error request is made
 * only after the plant-data request succeeds, and the operation reports failure if either one
 * fails. The policy also decides whether progress feedback is shown.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using QuanoLin.Mobile.Core.Infrastructure;
using QuanoLin.Mobile.Core.Services;
using QuanoLin.Mobile.Core.Services.CachePolicies;
using QuanoLin.Mobile.Entities;
using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Patterns;
using UtilsLite.TaskCompletionAdapters;

namespace QuanoLin.Mobile.Core.Operations
{
	public class ReloadHomeAsyncOperation : AsyncOperationBase
	{
		private readonly ICacheExpirationPolicy m_policy;

		#region properties

		public readonly Injectable<IPlantService> PlantService = new Injectable<IPlantService>();
		public readonly Injectable<IAppEnvironment> AppEnvironment = new Injectable<IAppEnvironment>();

		#endregion properties

		/// <summary>
		/// Takes the first AppStateSnapshot and the first ICacheExpirationPolicy found in args by
		/// type; other objects are ignored.
		/// </summary>
		public ReloadHomeAsyncOperation(IEnumerable<object> args)
			: base(eOperationId.ReloadHome, args.OfType<AppStateSnapshot>().FirstOrDefault())
		{
			// With no policy in args, AlwaysExpired is used, which also turns on
			// ShowProgressFeedback.
			m_policy = args.OfType<ICacheExpirationPolicy>().FirstOrDefault() ?? CacheExpirationPolicy.AlwaysExpired;
		}

		public ReloadHomeAsyncOperation(AppStateSnapshot appState, ICacheExpirationPolicy policy)
			: base(eOperationId.ReloadHome, appState)
		{
			Check.That<PreCondition>().WithId("170608130229").IsNotNull(policy);
			m_policy = policy;
		}

		/// <summary>
		/// This is a reference comparison, so feedback is shown only for the AlwaysExpired instance
		/// itself, not for another policy that behaves the same way.
		/// </summary>
		public override bool ShowProgressFeedback => (object)m_policy == (object)CacheExpirationPolicy.AlwaysExpired;

		protected override async Task<IResultInfo<Null>> _DoRunAsync()
		{
			var plantResult = await PlantService.@_.GetData(m_appState.AuthToken, m_appState.CurrentGatewayId, m_policy, m_cancellationTokenSource.Token, this, false);
			// Returning here skips the bus-error request.
			if (!plantResult.Success)
			{
				return ResultInfo.Failure();
			}

			var busErrorsResult = await PlantService.@_.GetBusErrors(m_appState.AuthToken, m_appState.CurrentGatewayId, AppEnvironment.@_.SystemCulture, m_policy, m_cancellationTokenSource.Token);
			return busErrorsResult.Success
				? ResultInfo.Success()
				: ResultInfo.Failure();
		}
	}
}
