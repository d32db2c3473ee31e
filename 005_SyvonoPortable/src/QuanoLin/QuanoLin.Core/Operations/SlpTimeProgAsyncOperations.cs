/*
 * Changes an SLP gateway's weekly time program and its comfort and reduced temperatures, then
 * checks that the server holds the plan. SlpSetTimeProgAsyncOperation saves the new values locally
 * in OnBeforeEnqueue and keeps snapshots of the time program and plant data for Undo. When it
 * runs, it sends the temperatures only if they differ from the snapshot, then sends the packed
 * weekly plan. After it is enqueued, it replaces any pending time-program and home-data syncs.
 * SlpSynchronizeTimeProgDataAsyncOperation records the locally stored plan when enqueued, then
 * fetches the server's plan and fails with a warning if it is missing or different.
 */
using System.Threading.Tasks;
using BrineNex.Common.Communications.Models;
using BrineNex.Common.Communications.Models.Remote.TimeProg;
using BrineNex.Common.Communications.Models.Velis;
using BrineNex.Common.TimeProg;
using QuanoLin.Mobile.Communications.Proxies;
using QuanoLin.Mobile.Core.Services;
using QuanoLin.Mobile.Entities;
using QuanoLin.Mobile.Entities.Repos;
using UtilsLite;
using UtilsLite.Diagnostics;
using static UtilsLite.Extensions.StringEx;
using UtilsLite.Patterns;

namespace QuanoLin.Mobile.Core.Operations
{
	// ******************
	// SlpSetTimeProgAsyncOperation
	// ******************

	public class SlpSetTimeProgAsyncOperation : AsyncOperationBase
	{
		/// <summary>
		/// The constructor requires both values to be at least zero.
		/// </summary>
		private readonly decimal m_newComfortTemp, m_newEconomyTemp;
		private readonly WeeklyPlan m_newWeeklyPlan;
		private SlpTimeProg m_prevTimeProg;
		private SlpPlantData m_prevPlantData;

		public readonly Injectable<ISlpTimeProgProxy> TimeProgProxy = new Injectable<ISlpTimeProgProxy>();
		public readonly Injectable<ISlpPlantDataProxy> SlpPlantDataProxy = new Injectable<ISlpPlantDataProxy>();

		public SlpSetTimeProgAsyncOperation(AppStateSnapshot appState, SlpTimeProg timeProg, decimal newComfortTemp, decimal newEconomyTemp) : base(eOperationId.SlpSetTimeProg, appState)
		{
			Check.That<PreCondition>()
				.WithId("181025171122").IsNotNull(timeProg)
				.WithId("181025171128").IsTrue(newComfortTemp >= 0)
				.WithId("181025171133").IsTrue(newEconomyTemp >= 0);

			m_newComfortTemp = newComfortTemp;
			m_newEconomyTemp = newEconomyTemp;
			// Keeps a clone of the caller's plan rather than the caller's own object.
			m_newWeeklyPlan = timeProg.WeeklyPlan.Clone();
		}

		protected override async Task<IResultInfo<Null>> _DoRunAsync()
		{
			var cancellationToken = m_cancellationTokenSource.Token;

			// The temperature call runs only when a value changed. For example, comfort 21 to 21
			// with reduced 17 to 16 still sends, because reduced differs.
			if (m_prevPlantData.ComfortTemperature != m_newComfortTemp || m_prevPlantData.ReducedTemperature != m_newEconomyTemp)
			{
				var temperaturePair = new ChangeValueDTO<ComfortAndReducedTempDTO>();
				temperaturePair.WithNewValue(new ComfortAndReducedTempDTO().WithComfort(m_newComfortTemp))
							   .WithOldValue(new ComfortAndReducedTempDTO().WithComfort(m_prevPlantData.ComfortTemperature));

				// Reduced values are attached only above -1; every value that passes the
				// constructor's non-negative check meets this.
				if (m_newEconomyTemp > -1)
				{
					temperaturePair.NewValue.WithReduced(m_newEconomyTemp);
					temperaturePair.OldValue.WithReduced(m_prevPlantData.ReducedTemperature);
				}

				var result = await SlpPlantDataProxy.Instance.SetTemperatures(m_appState.AuthToken, m_appState.CurrentGatewayId, temperaturePair, cancellationToken);
				if(!result.Success)
					return ResultInfo.Failure();
			}

			// The plan is packed and mapped to a DTO, and it is sent even when neither temperature
			// changed.
			var newWeeklyPlanPackedDTO = CoreObjMapper.Map(PackedWeeklyPlan.FromWeeklyPlan(m_newWeeklyPlan), new PackedWeeklyPlanDTO());

			var proxyResult =  await TimeProgProxy.Instance.SetTimeProg(m_appState.AuthToken, m_appState.CurrentGatewayId, newWeeklyPlanPackedDTO, cancellationToken);
			// If this call fails after the temperatures were sent, the server keeps the new
			// temperatures and the operation still reports failure.
			if(!proxyResult.Success)
				return ResultInfo.Failure();

			return ResultInfo.Success();
		}

		internal override void OnBeforeEnqueue()
		{
			// A gateway may have no stored time program, but its plant data is read with Get.
			var timeProg = Database.SlpTimeProgs.GetOrDefault(m_appState.CurrentGatewayId);
			var plantData = Database.SlpPlantData.Get(m_appState.CurrentGatewayId);

			m_prevTimeProg = timeProg?.Clone();
			m_prevPlantData = plantData.Clone();


			// Without a stored time program only the plant data changes, and m_prevTimeProg stays
			// null, so Undo skips the time program.
			if (timeProg != null)
			{
				timeProg.WeeklyPlan = m_newWeeklyPlan.Clone();
				Database.SlpTimeProgs.AddOrUpdate(timeProg);
			}

			plantData.ComfortTemperature = m_newComfortTemp;
			plantData.ReducedTemperature = m_newEconomyTemp;

			SlpPredictor.Predict(plantData);

			Database.SlpPlantData.AddOrUpdate(plantData);
		}

		internal override void OnAfterEnqueue()
		{
			// Each kind of sync is removed and then enqueued, which leaves one newest pending
			// time-program sync and one newest home-data sync.
			OperationQueue.RemoveWhere(x => x.Id == eOperationId.SlpSynchronizeTimeProgData);
			OperationQueue.Enqueue(new SlpSynchronizeTimeProgDataAsyncOperation(m_appState));

			OperationQueue.RemoveWhere(x => x.Id == eOperationId.SlpSynchronizeHomeData);
			OperationQueue.Enqueue(new SlpSynchronizeHomeDataAsyncOperation(m_appState));
		}

		internal override void Undo()
		{
			Database.SlpPlantData.AddOrUpdate(m_prevPlantData);
			if (m_prevTimeProg != null)
				Database.SlpTimeProgs.AddOrUpdate(m_prevTimeProg);
		}
	}

	// ******************
	// SlpSynchronizeTimeProgDataAsyncOperation
	// ******************

	internal class SlpSynchronizeTimeProgDataAsyncOperation : AsyncOperationBase
	{
		/// <summary>
		/// The plan the server is expected to hold, taken from the local database at enqueue; it is
		/// null if no time program is stored.
		/// </summary>
		private WeeklyPlan m_weeklyPlan;

		public readonly Injectable<ISlpTimeProgService> TimeProgService = new Injectable<ISlpTimeProgService>();

		public SlpSynchronizeTimeProgDataAsyncOperation(AppStateSnapshot appState) : base(eOperationId.SlpSynchronizeTimeProgData, appState)
		{
			AsyncOperationHelper.WithDefaultRunDelay(this);
		}

		protected override async Task<IResultInfo<Null>> _DoRunAsync()
		{
			var cancellationToken = m_cancellationTokenSource.Token;
			// Uses the AlwaysExpired cache policy so the plan is fetched fresh for the comparison.
			var timeProgResult = await TimeProgService.Instance.GetTimeProg(m_appState.AuthToken, m_appState.CurrentGatewayId, Services.CachePolicies.CacheExpirationPolicy.AlwaysExpired, cancellationToken);
			if (!timeProgResult.Success)
				return ResultInfo.Failure("TimeProgService.GetTimeProg failed (GW_{0})".FormatMe(m_appState.CurrentGatewayId));

			// Stops here if cancellation was requested while the fetch was running, before the
			// result is compared.
			cancellationToken.ThrowIfCancellationRequested();
			var timeProg = timeProgResult.Result;
			// Fails if the service returned no time program or its plan does not equal the one
			// recorded at enqueue.
			if (timeProg == null || !timeProg.WeeklyPlan.Equals(m_weeklyPlan))
			{
				var message = "\"SlpTimeProg\" is different from the expected value (GW_{0})".FormatMe(m_appState.CurrentGatewayId);
				Logger.WriteWarning(message);

				return ResultInfo.Failure(message);
			}

			return ResultInfo.Success();
		}

		internal override void OnBeforeEnqueue()
		{
			var timeProg = Database.SlpTimeProgs.GetOrDefault(m_appState.CurrentGatewayId);
			// Reads after the setting operation has saved its new plan, so the expected value is
			// the plan just sent.
			m_weeklyPlan = timeProg?.WeeklyPlan.Clone();
		}
	}
}
