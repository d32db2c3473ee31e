/*
 * Checks that the server's plant data for the current gateway agrees with the values last stored
 * locally. OnBeforeEnqueue copies On, Mode and RequestedTemperature from the local store.
 * _DoRunAsync then fetches fresh data from the plant service and compares those three values in
 * turn. A failed fetch, or any mismatch (which also logs a warning), returns a failure. The
 * set-mode and turn-on operations create and enqueue it right after saving their predicted state.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using QuanoLin.Mobile.Core.Services;
using QuanoLin.Mobile.Entities;
using UtilsLite;
using UtilsLite.Infrastructure;
using UtilsLite.Patterns;

namespace QuanoLin.Mobile.Core.Operations
{
    public class SeSynchronizeHomeDataAsyncOperation : AsyncOperationBase
    {
        #region Fields

        /// <summary>
        /// Expected values, filled by OnBeforeEnqueue; _DoRunAsync compares against whatever they
        /// hold when it runs.
        /// </summary>
        private decimal m_requestedTemperature;
        private eSePlantMode m_mode;
        private bool m_on;

        public readonly Injectable<IPlantService> PlantService = new Injectable<IPlantService>();

        #endregion

        #region Constructors

        internal SeSynchronizeHomeDataAsyncOperation(AppStateSnapshot appState)
            : base(eOperationId.SeSynchronizeHomeData, appState)
        {
            this.WithDefaultRunDelay();
        }

        #endregion

        #region Methods implementation of AsyncOperationBase

        protected override async Task<IResultInfo<Null>> _DoRunAsync()
		{
            // AlwaysExpired asks for current server data rather than a cached copy, which could
            // still hold the state from before the change.
            var response = await PlantService._.GetSeData(m_appState.AuthToken, 
                                m_appState.CurrentGatewayId,
                                Services.CachePolicies.CacheExpirationPolicy.AlwaysExpired,
                                m_cancellationTokenSource.Token, this);

            if (!response.Success) 
                return ResultInfo.Failure();

	        // Cancellation is checked after the await and between comparisons, so a cancelled run
	        // throws instead of reporting a result.
	        m_cancellationTokenSource.Token.ThrowIfCancellationRequested();
            var plantData = response.Result;

            if (plantData.On != m_on)
            {
                Logger.WriteWarning("\"SePlantData.On\" is different from the expected value");
				return ResultInfo.Failure();
            }

	        m_cancellationTokenSource.Token.ThrowIfCancellationRequested();
            // A mode difference is tolerated when BoostTemporary was expected, or when the server
            // reports DailyProgManOcho and the expected mode is a daily program; e.g. expected
            // Green with server Imemory fails, while expected BoostTemporary with server Green
            // passes.
            if (!(m_mode == eSePlantMode.BoostTemporary ||
                  plantData.Mode == eSePlantMode.DailyProgManOcho && m_mode.IsDailyProg()) &&
                plantData.Mode != m_mode)
			{
                Logger.WriteWarning("\"SePlantData.Mode\" is different from the expected value");
				return ResultInfo.Failure();
            }

			m_cancellationTokenSource.Token.ThrowIfCancellationRequested();
            // Decimal values are compared exactly, so any difference fails.
            if (plantData.RequestedTemperature != m_requestedTemperature)
            {
                Logger.WriteWarning("\"SePlantData.RequestedTemperature\" is different from the expected value");
				return ResultInfo.Failure();
            }

            return ResultInfo.Success();
        }

        internal override void OnBeforeEnqueue()
        {
            var plantData = Database.SePlantData.Get(m_appState.CurrentGatewayId);
            m_requestedTemperature = plantData.RequestedTemperature;
            m_mode = plantData.Mode;
            m_on = plantData.On;
        }

        #endregion
    }
}
