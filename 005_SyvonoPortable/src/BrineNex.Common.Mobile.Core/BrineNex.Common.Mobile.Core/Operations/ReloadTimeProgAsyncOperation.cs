/*
 * Reloads the current gateway's data through injected services, all under one cache expiration
 * policy: first the plant data for the app state's device type, then the time program, then bus
 * errors. The calls run in sequence, and the first unsuccessful result ends the run with a
 * failure. Progress feedback is shown only when the policy is AlwaysExpired.
 */
using System;
using System.Threading.Tasks;
using QuanoLin.Mobile.Core.Infrastructure;
using QuanoLin.Mobile.Core.Services;
using QuanoLin.Mobile.Core.Services.CachePolicies;
using QuanoLin.Mobile.Entities;
using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Patterns;

namespace QuanoLin.Mobile.Core.Operations
{
   public class ReloadTimeProgAsyncOperation : AsyncOperationBase
   {
      /// <summary>
      /// The same policy is passed to every service call in the run.
      /// </summary>
      private readonly ICacheExpirationPolicy m_policy;

      public readonly Injectable<ITimeProgService> TimeProgService = new Injectable<ITimeProgService>();
      public readonly Injectable<IPlantService> PlantService = new Injectable<IPlantService>();
      public readonly Injectable<IAppEnvironment> AppEnvironment = new Injectable<IAppEnvironment>();

      public ReloadTimeProgAsyncOperation(AppStateSnapshot appState, ICacheExpirationPolicy policy)
         :base(eOperationId.ReloadTimeProg, appState)
      {
         Check.That<PreCondition>()
             .WithId("170608131621").IsNotNull(appState)
             .WithId("170608131600").IsNotNull(policy);

         this.m_policy = policy;
      }

      public override bool ShowProgressFeedback
      {
         // This is a reference comparison, so it holds only when the exact AlwaysExpired instance
         // was supplied.
         get { return m_policy == CacheExpirationPolicy.AlwaysExpired; }
      }

      protected override async Task<IResultInfo<Null>> _DoRunAsync()
      {
         var cancelToken = this.m_cancellationTokenSource.Token;

         // The device type picks which plant data call runs; PowerRussis, MiniPremium and MiniWH
         // all use GetMedData.
         switch ( m_appState.WheType )
         {
            case eWheType.MiniExclusive:
               if (!(await PlantService._.GetData(m_appState.AuthToken, m_appState.CurrentGatewayId, m_policy, cancelToken, this, false)).Success)
                  return ResultInfo.Failure();
               break;
            case eWheType.MiniSe:
               if (!(await PlantService._.GetSeData(m_appState.AuthToken, m_appState.CurrentGatewayId, m_policy, cancelToken, this, false)).Success)
                  return ResultInfo.Failure();
               break;
            case eWheType.PowerRussis:
            case eWheType.MiniPremium:
            case eWheType.MiniWH:
               if (!(await PlantService._.GetMedData(m_appState.AuthToken, m_appState.CurrentGatewayId, m_policy, cancelToken, this, false)).Success)
                  return ResultInfo.Failure();
               break;
            // An unlisted type throws instead of returning a failure result.
            default: throw new ArgumentOutOfRangeException();
         }
         // This runs only after the plant data call has succeeded.
         if (!(await TimeProgService._.GetTimeProg(m_appState.AuthToken, m_appState.CurrentGatewayId, m_policy, cancelToken)).Success)
            return ResultInfo.Failure();

         // Unlike the earlier calls, this one also passes the environment's system culture.
         if (!(await PlantService._.GetBusErrors(m_appState.AuthToken, m_appState.CurrentGatewayId, AppEnvironment._.SystemCulture, m_policy, cancelToken)).Success)
            return ResultInfo.Failure();

         return ResultInfo.Success();
      }
   }
}
