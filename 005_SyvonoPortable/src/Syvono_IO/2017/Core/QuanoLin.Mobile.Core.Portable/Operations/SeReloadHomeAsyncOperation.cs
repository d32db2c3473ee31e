/*
 * Reloads the home data for the current gateway by asking the plant service first for the Se data
 * and then for the bus errors, both under the cache expiration policy given at construction. The
 * two requests run in sequence on the operation's cancellation token. The first request that fails
 * ends the run with a failure, so the bus errors are not fetched when the data request fails.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

using QuanoLin.Mobile.Core.Services;
using QuanoLin.Mobile.Core.Services.CachePolicies;
using QuanoLin.Mobile.Entities;

using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Patterns;

namespace QuanoLin.Mobile.Core.Operations
{
    public class SeReloadHomeAsyncOperation : AsyncOperationBase
    {
        #region Fields/Properties

        public readonly Injectable<IPlantService> PlantService = new Injectable<IPlantService>();
        public readonly Injectable<Infrastructure.IAppEnvironment> AppEnvironment = new Injectable<Infrastructure.IAppEnvironment>();

        /// <summary>
        /// This is a reference comparison, so progress is shown only when the exact AlwaysExpired
        /// instance was passed in, not another policy that behaves the same way.
        /// </summary>
        public override bool ShowProgressFeedback => (object)m_policy == (object)CacheExpirationPolicy.AlwaysExpired;

        private readonly ICacheExpirationPolicy m_policy;

        #endregion // Fields/Properties

        #region Public Methods

        public SeReloadHomeAsyncOperation(AppStateSnapshot appState, ICacheExpirationPolicy policy) : base(eOperationId.SeReloadHome, appState)
        {
            // The policy is required because every request in the run forwards it to the plant
            // service.
            Check.That<PreCondition>().WithId("170620193441").IsNotNull(policy);
            m_policy = policy;
        }// SeReloadHomeAsyncOperation()

        #endregion // Public Methods

        #region AsyncOperationBase Members

        protected override async Task<IResultInfo<Null>> _DoRunAsync()
        {
            CancellationToken ct = this.m_cancellationTokenSource.Token;

            // The last two arguments pass this operation itself and false through to the service.
            var data = await this.PlantService.Value.GetSeData
                (
                this.m_appState.AuthToken,
                this.m_appState.CurrentGatewayId,
                this.m_policy, 
                ct,
                this,
                false
                );
            if (!data.Success)
                return ResultInfo.Failure();

            // The system culture is passed so the bus errors come back for the device's language
            // setting.
            var errors = await this.PlantService.Value.GetBusErrors
                (
                this.m_appState.AuthToken,
                this.m_appState.CurrentGatewayId,
                this.AppEnvironment.Value.SystemCulture,
                this.m_policy, 
                ct
                );
            if (!errors.Success)
                return ResultInfo.Failure();

            // Done With Success
            return ResultInfo.Success();
        }// _DoRunAsync()

        #endregion // AsyncOperationBase Members
    }// SeReloadHomeAsyncOperation (Class)
}
