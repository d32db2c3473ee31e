/*
 * Switches the current gateway's plant to Timer mode and shows the change locally before the
 * request is sent. Before queueing, the stored plant record is cloned for rollback, set to Timer,
 * passed to Predictor and saved. After queueing, pending home-sync operations are replaced by a
 * new one. When run, the proxy receives Timer together with the previous mode, and Undo writes the
 * clone back.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using QuanoLin.Mobile.Communications.Proxies;
using QuanoLin.Mobile.Entities;
using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Patterns;
using UtilsLite.TaskCompletionAdapters;

namespace QuanoLin.Mobile.Core.Operations
{
	public class SetProgModeAsyncOperation : AsyncOperationBase
	{
		private PlantData m_prevPlantData;

		#region properties

		public readonly Injectable<IPlantDataProxy> PlantDataProxy = new Injectable<IPlantDataProxy>();

		#endregion properties

		public SetProgModeAsyncOperation(IEnumerable<object> args)
			: base(eOperationId.SetProgMode, args.OfType<AppStateSnapshot>().FirstOrDefault())
		{
		}

		protected override async Task<IResultInfo<Null>> _DoRunAsync()
		{
			// The clone is set only in OnBeforeEnqueue, so that hook must run before this method.
			Check.That<Assertion>().WithId("150903114803").IsNotNull(m_prevPlantData);
			var result = await PlantDataProxy.@_.SetPlantMode(m_appState.AuthToken, m_appState.CurrentGatewayId, eVelisPlantMode.Timer, m_prevPlantData.Mode, m_cancellationTokenSource.Token);
			return result.Success
				? ResultInfo.Success()
				: ResultInfo.Failure();
		}

		internal override void OnBeforeEnqueue()
		{
			var plantData = Database.PlantData.Get(m_appState.CurrentGatewayId);
			// The clone must be taken before the mutation below, because the fetched record is
			// then changed and saved in place.
			m_prevPlantData = plantData.Clone();

			plantData.Mode = eVelisPlantMode.Timer;
			Predictor.Predict(plantData);
			Database.PlantData.AddOrUpdate(plantData);
		}

		internal override void OnAfterEnqueue()
		{
			// Every queued SynchronizeHomeData operation is removed first, so the new one does not
			// pile up alongside older ones.
			OperationQueue.RemoveWhere(x => x.Id == eOperationId.SynchronizeHomeData);
			OperationQueue.Enqueue(new SynchronizeHomeDataAsyncOperation(m_appState));
		}

		internal override void Undo()
		{
			Database.PlantData.AddOrUpdate(m_prevPlantData);
		}
	}
}
