/*
 * Turns the current gateway's plant off, updating the stored record before the request is sent.
 * Before queueing, the record is cloned for rollback, marked off, passed to Predictor and saved.
 * After queueing, pending home-sync operations are replaced by a new one. When run, the proxy
 * Switch call sends false, and Undo restores the saved clone.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using QuanoLin.Mobile.Communications.Proxies;
using QuanoLin.Mobile.Entities;
using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Patterns;
using UtilsLite.TaskCompletionAdapters;

namespace QuanoLin.Mobile.Core.Operations
{
	public class TurnOffAsyncOperation : AsyncOperationBase
	{
		private PlantData m_prevPlantData;

		#region properties

		public readonly Injectable<IPlantDataProxy> PlantDataProxy = new Injectable<IPlantDataProxy>();

		#endregion properties

		public TurnOffAsyncOperation(IEnumerable<object> args)
			: base(eOperationId.TurnOff, args.OfType<AppStateSnapshot>().FirstOrDefault())
		{
		}

		protected override async Task<IResultInfo<Null>> _DoRunAsync()
		{
			var result = await PlantDataProxy.@_.Switch(m_appState.AuthToken, m_appState.CurrentGatewayId, false, m_cancellationTokenSource.Token);
			return result.Success
				? ResultInfo.Success()
				: ResultInfo.Failure();
		}

		internal override void OnBeforeEnqueue()
		{
			var plantData = Database.PlantData.Get(m_appState.CurrentGatewayId);
			// The clone is taken before On is cleared, so Undo brings back the earlier on/off
			// state.
			m_prevPlantData = plantData.Clone();

			plantData.On = false;
			Predictor.Predict(plantData);
			Database.PlantData.AddOrUpdate(plantData);
		}

		internal override void OnAfterEnqueue()
		{
			// Queued SynchronizeHomeData operations are dropped first, so only the new one remains
			// from this point.
			OperationQueue.RemoveWhere(x => x.Id == eOperationId.SynchronizeHomeData);
			OperationQueue.Enqueue(new SynchronizeHomeDataAsyncOperation(m_appState));
		}

		internal override void Undo()
		{
			Database.PlantData.AddOrUpdate(m_prevPlantData);
		}
	}
}
