/*
 * Reloads the Slp weekly time program and then the Slp plant data for the current gateway through
 * the injected services, using the cache expiration policy given at construction. The first
 * failing call ends the run with a message naming the gateway, so plant data is not fetched when
 * the time program fails. Progress feedback is shown only for reloads the user asked for.
 */
using System.Threading;
using System.Threading.Tasks;
using QuanoLin.Mobile.Core.Services;
using QuanoLin.Mobile.Core.Services.CachePolicies;
using QuanoLin.Mobile.Entities;
using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Extensions;
using UtilsLite.Patterns;

namespace QuanoLin.Mobile.Core.Operations
{
    #region Class SlpReloadTimeProgAsyncOperation
    public class SlpReloadTimeProgAsyncOperation : AsyncOperationBase
    {
        #region Constructors
        public SlpReloadTimeProgAsyncOperation(AppStateSnapshot appState, bool requestedByUser, ICacheExpirationPolicy policy) :
            base(eOperationId.SlpReloadTimeProg, appState)
        {
            // A policy is required because both service calls receive it.
            Check.That<PreCondition>().WithId("160526114922").IsNotNull(policy);
            m_policy = policy;
            m_requestedByUser = requestedByUser;
        }
        #endregion

        #region Fields
        public readonly Injectable<ISlpTimeProgService> TimeProgService = new Injectable<ISlpTimeProgService>();
        public readonly Injectable<IPlantService> PlantService = new Injectable<IPlantService>();

        private readonly ICacheExpirationPolicy m_policy;
        private readonly bool m_requestedByUser;
        #endregion

        #region Implementations
        protected override async Task<IResultInfo<Null>> _DoRunAsync()
        {
            // One token from the operation's source is shared by both calls, so cancelling stops
            // whichever call is running.
            CancellationToken cancellationToken = m_cancellationTokenSource.Token;
            IResultInfo<SlpTimeProg> r0 = await TimeProgService.@_.GetTimeProg(m_appState.AuthToken, m_appState.CurrentGatewayId, m_policy, cancellationToken);
            if (!r0.Success)
            {
                return ResultInfo.Failure("SlpTimeProgService.GetTimeProg failed (GW_{0})".FormatMe(m_appState.CurrentGatewayId));
            }
            IResultInfo<SlpPlantData> r1 = await PlantService.@_.GetSlpData(m_appState.AuthToken, m_appState.CurrentGatewayId, m_policy, cancellationToken, this);
            if (!r1.Success)
            {
                return ResultInfo.Failure("PlantService.GetSlpData failed (GW_{0})".FormatMe(m_appState.CurrentGatewayId));
            }
            return ResultInfo.Success();
        }
        #endregion

        #region Overrides
        /// <summary>
        /// A reload makes no local edit before queueing, so there is no snapshot to keep.
        /// </summary>
        internal override void OnBeforeEnqueue()
        {
            // Nothing to do.
        }

        public override bool ShowProgressFeedback => m_requestedByUser;
        #endregion
    }
    #endregion
}
