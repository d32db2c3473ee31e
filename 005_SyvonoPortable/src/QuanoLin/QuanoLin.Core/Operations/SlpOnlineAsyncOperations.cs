/*
 * Changes an SLP plant's settings in two phases: first the local database, then the server.
 * OnBeforeEnqueue clones the stored plant data into m_prevPlantData, applies the change and the
 * predictor's estimate, and saves the result so it shows at once. _DoRunAsync asserts that
 * snapshot exists, so OnBeforeEnqueue must run before it, and then sends the change through the
 * plant-data proxy. OnAfterEnqueue replaces any pending home-data synchronization with a fresh
 * one, and Undo writes the snapshot back over the optimistic values.
 */
using System.Threading.Tasks;
using QuanoLin.Mobile.Communications.Proxies;
using QuanoLin.Mobile.Core.Services;
using QuanoLin.Mobile.Entities;
using UtilsLite;
using UtilsLite.Diagnostics;
using static UtilsLite.Extensions.StringEx;
using UtilsLite.Patterns;

namespace QuanoLin.Mobile.Core.Operations
{
	// ******************
	// SlpTurnOnBoostAsyncOperation
	// ******************

	public class SlpTurnOnBoostAsyncOperation : AsyncOperationBase
	{
		/// <summary>
		/// Holds the plant data as it was before boost was switched on; it is filled in
		/// OnBeforeEnqueue and restored by Undo.
		/// </summary>
		protected SlpPlantData m_prevPlantData;

		public readonly Injectable<ISlpPlantDataProxy> PlantDataProxy = new Injectable<ISlpPlantDataProxy>();

		public SlpTurnOnBoostAsyncOperation(AppStateSnapshot appState) : base(eOperationId.SlpTurnOnBoost, appState) { }


		protected override async Task<IResultInfo<Null>> _DoRunAsync()
		{
			// Fails when OnBeforeEnqueue has not run yet, because it is the only place that sets
			// the snapshot.
			Check.That<Assertion>().WithId("181022140737").IsNotNull(m_prevPlantData);
			var cancellationToken = m_cancellationTokenSource.Token;
			var proxyResult = await PlantDataProxy.Instance.TurnBoostOn(m_appState.AuthToken, m_appState.CurrentGatewayId, cancellationToken);

			if (!proxyResult.Success)
				return ResultInfo.Failure();

			return ResultInfo.Success();
		}

		internal override void OnBeforeEnqueue()
		{
			var newPlantData = Database.SlpPlantData.Get(m_appState.CurrentGatewayId);
			// The clone is taken before BoostOn is changed, so Undo restores the old flag and not
			// the predicted values.
			m_prevPlantData = newPlantData.Clone();

			newPlantData.BoostOn = true;
			SlpPredictor.Predict(newPlantData);

			Database.SlpPlantData.AddOrUpdate(newPlantData);
		}

		internal override void OnAfterEnqueue()
		{
			// Removing every queued home-data sync before enqueuing one leaves a single, newest
			// sync after this change.
			OperationQueue.RemoveWhere(x => x.Id == eOperationId.SlpSynchronizeHomeData);
			OperationQueue.Enqueue(new SlpSynchronizeHomeDataAsyncOperation(m_appState));
		}

		internal override void Undo()
		{
			Database.SlpPlantData.AddOrUpdate(m_prevPlantData);
		}
	}

	// ******************
	// SlpSetModeAsyncOperationBase
	// ******************

	public abstract class SlpSetModeAsyncOperationBase : AsyncOperationBase
	{
		/// <summary>
		/// Set once in the constructor; it also decides this operation's id.
		/// </summary>
		private readonly eSlpPlantMode m_newMode;

		protected SlpPlantData m_prevPlantData;
		public readonly Injectable<ISlpPlantDataProxy> PlantDataProxy = new Injectable<ISlpPlantDataProxy>();

		protected SlpSetModeAsyncOperationBase(AppStateSnapshot appState, eSlpPlantMode newMode) : base(_ToOperationId(newMode), appState)
		{
			m_newMode = newMode;
		}

		/// <summary>
		/// Program maps to SetSlpProgramMode and Manual to SetSlpManualMode; any other mode throws,
		/// so such an operation cannot be built.
		/// </summary>
		private static eOperationId _ToOperationId(eSlpPlantMode newMode)
		{
			switch (newMode)
			{
				case eSlpPlantMode.Program:
					return eOperationId.SetSlpProgramMode;
				case eSlpPlantMode.Manual:
					return eOperationId.SetSlpManualMode;
				default:
					throw new System.ArgumentOutOfRangeException(nameof(newMode));
			}
		}

		protected override async Task<IResultInfo<Null>> _DoRunAsync()
		{
			Check.That<Assertion>().WithId("181022140850").IsNotNull(m_prevPlantData);
			var cancellationToken = m_cancellationTokenSource.Token;
			// Sends the snapshot's mode as the previous value, which is the mode in the database
			// before OnBeforeEnqueue changed it.
			var proxyResult = await PlantDataProxy.Instance.SetPlantMode(m_appState.AuthToken, m_appState.CurrentGatewayId, m_newMode, m_prevPlantData.PlantMode, cancellationToken);

			if (!proxyResult.Success)
				return ResultInfo.Failure();

			return ResultInfo.Success();
		}

		internal override void OnBeforeEnqueue()
		{
			var newPlantData = Database.SlpPlantData.Get(m_appState.CurrentGatewayId);
			m_prevPlantData = newPlantData.Clone();

			// This check runs for either target mode: an operative mode that program mode does not
			// support is replaced by Comfort before the new plant mode is set.
			if (SlpOperativeModeHelper.IsNotSupportedByProgramMode(m_prevPlantData.OperativeMode))
			{
				newPlantData.OperativeMode = eSlpOperativeMode.Comfort;
			}

			newPlantData.PlantMode = m_newMode;
			SlpPredictor.Predict(newPlantData);

			Database.SlpPlantData.AddOrUpdate(newPlantData);
		}

		internal override void OnAfterEnqueue()
		{
			OperationQueue.RemoveWhere(x => x.Id == eOperationId.SlpSynchronizeHomeData);
			OperationQueue.Enqueue(new SlpSynchronizeHomeDataAsyncOperation(m_appState));
		}

		internal override void Undo()
		{
			Database.SlpPlantData.AddOrUpdate(m_prevPlantData);
		}
	}
}
