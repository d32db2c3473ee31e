/*
 * Wraps another ISePlantDataProxy and adds one retry after an auth token renewal to each plant
 * call. Each method forwards its arguments unchanged to the wrapped proxy. If the reply status is
 * MethodNotAllowed, the method asks the token to renew through the RenewalService value from the
 * base class. Only when that renewal reports success does it repeat the same call once. The
 * wrapper keeps no state of its own beyond the wrapped proxy, so one instance can serve any number
 * of calls.
 */
using BrineNex.Common.Communications.Models;
using BrineNex.Common.Communications.Models.Velis;
using QuanoLin.Mobile.Entities;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using UtilsLite;
using UtilsLite.Diagnostics;

namespace QuanoLin.Mobile.Communications.Proxies
{
    public class SePlantDataProxyWithAuthTokenRenewal : ProxyWithAuthTokenRenewalBase, ISePlantDataProxy
    {
        /// <summary>
        /// The inner proxy that makes the actual calls. Every method here calls it once, or twice
        /// when a renewal succeeds.
        /// </summary>
        private readonly ISePlantDataProxy m_plantProxy;

        public SePlantDataProxyWithAuthTokenRenewal(ISePlantDataProxy plantProxy)
        {
            // Guards the constructor against a null inner proxy, because every method below
            // dereferences it without checking.
            Check.That<PreCondition>()
                .WithId("170711163558")
                .IsNotNull(plantProxy);
            m_plantProxy = plantProxy;
        }

        public async Task<ProxyResult<SePlantDataDTO>> GetData(AuthToken authToken, string gatewayId, CancellationToken cancellationToken)
        {
            // The first attempt uses the token exactly as the caller passed it.
            var result = await m_plantProxy.GetData(authToken, gatewayId, cancellationToken);

            // Because of the short-circuit &&, renewal is attempted only on a 405 status. A 200 or
            // 401 reply is returned without touching the token. If TryRenewAsync returns false,
            // the original 405 result is what the caller gets.
            if (result.StatusCode == System.Net.HttpStatusCode.MethodNotAllowed
                && await authToken.TryRenewAsync(RenewalService.Value, cancellationToken))
            {
                // The retry passes the same AuthToken object rather than a new one. It therefore
                // depends on TryRenewAsync updating that object in place.
                result = await m_plantProxy.GetData(authToken, gatewayId, cancellationToken);
            }

            // At most one retry is made. If the second attempt also returns 405, that result is
            // returned as is, with no further renewal, so the call cannot loop.
            return result;
        }

        public async Task<ProxyResult<Null>> SetPlantMode(AuthToken authToken,
                                                          string gatewayId,
                                                          eSePlantMode mode,
                                                          eSePlantMode oldMode,
                                                          CancellationToken cancellationToken)
        {
            var result = await m_plantProxy.SetPlantMode(authToken, gatewayId, mode, oldMode, cancellationToken);

            // SetPlantMode changes state, so a first attempt rejected with 405 is sent again with
            // the same mode and oldMode values. The retry does not re-read the current mode.
            if (result.StatusCode == System.Net.HttpStatusCode.MethodNotAllowed
                && await authToken.TryRenewAsync(RenewalService.Value, cancellationToken))
            {
                result = await m_plantProxy.SetPlantMode(authToken, gatewayId, mode, oldMode, cancellationToken);
            }

            return result;
        }

        public async Task<ProxyResult<Null>> Switch(AuthToken authToken,
                                                          string gatewayId,
                                                          bool turnOn,
                                                          CancellationToken cancellationToken)
        {
            // Switch follows the same single-retry pattern. For example, a 405 reply followed by a
            // successful renewal sends the same turnOn value a second time.
            var result = await m_plantProxy.Switch(authToken, gatewayId, turnOn, cancellationToken);

            if (result.StatusCode == System.Net.HttpStatusCode.MethodNotAllowed
                && await authToken.TryRenewAsync(RenewalService.Value, cancellationToken))
            {
                result = await m_plantProxy.Switch(authToken, gatewayId, turnOn, cancellationToken);
            }

            return result;
        }

        public async Task<ProxyResult<Null>> SetRequestedTemperature(AuthToken authToken,
                                                          string gatewayId,
                                                          decimal newTemperature,
                                                          decimal oldTemperature,
                                                          CancellationToken cancellationToken)
        {
            var result = await m_plantProxy.SetRequestedTemperature(authToken,
                                                                    gatewayId,
                                                                    newTemperature, 
                                                                    oldTemperature,
                                                                    cancellationToken);

            // The cancellation token passed in is also given to TryRenewAsync. Cancelling can
            // therefore stop the call between the failed first attempt and the retry.
            if (result.StatusCode == System.Net.HttpStatusCode.MethodNotAllowed
                && await authToken.TryRenewAsync(RenewalService.Value, cancellationToken))
            {
                // The retry resends the original newTemperature and oldTemperature pair unchanged.
                // For example, 21.5 and 20.0 go out again as 21.5 and 20.0.
                result = await m_plantProxy.SetRequestedTemperature(authToken,
                                                                    gatewayId,
                                                                    newTemperature, 
                                                                    oldTemperature, 
                                                                    cancellationToken);
            }

            return result;
        }

        public async Task<ProxyResult<Null>> SetRequestedBoostTemperature(AuthToken authToken,
                                                          string gatewayId,
                                                          decimal newTemp,
                                                          decimal oldTemp,
                                                          CancellationToken cancellationToken)
        {
            var result = await m_plantProxy.SetRequestedBoostTemperature(authToken, 
                                                                        gatewayId, 
                                                                        newTemp, 
                                                                        oldTemp, 
                                                                        cancellationToken);

            // The condition matches the plain temperature setter: a 405 status plus a successful
            // renewal triggers exactly one repeat of the boost request.
            if (result.StatusCode == System.Net.HttpStatusCode.MethodNotAllowed
                && await authToken.TryRenewAsync(RenewalService.Value, cancellationToken))
            {
                result = await m_plantProxy.SetRequestedBoostTemperature(authToken, 
                                                                        gatewayId,
                                                                        newTemp, 
                                                                        oldTemp, 
                                                                        cancellationToken);
            }

            return result;
        }

        public async Task<ProxyResult<Dictionary<ePlantSettingIdDTO, decimal>>> GetSettings(AuthToken authToken, string gatewayId, CancellationToken cancellationToken)
        {
            var result = await m_plantProxy.GetSettings(authToken, gatewayId, cancellationToken);

            // Read calls use the same rule as writes. Only a 405 reply triggers renewal, and any
            // other failure status passes straight back to the caller.
            if (result.StatusCode == System.Net.HttpStatusCode.MethodNotAllowed
                && await authToken.TryRenewAsync(RenewalService.Value, cancellationToken))
            {
                result = await m_plantProxy.GetSettings(authToken, gatewayId, cancellationToken);
            }

            return result;
        }

        public async Task<ProxyResult<Null>> SetSettings(AuthToken authToken,
                                                          string gatewayId,
                                                          IDictionary<ePlantSettingIdDTO, ChangeValueDTO<decimal>> dict,
                                                          CancellationToken cancellationToken)
        {
            var result = await m_plantProxy.SetSettings(authToken, gatewayId, dict, cancellationToken);

            // The same dictionary instance is handed to both attempts, so the retry sends whatever
            // that dictionary holds after the first call.
            if (result.StatusCode == System.Net.HttpStatusCode.MethodNotAllowed
                && await authToken.TryRenewAsync(RenewalService.Value, cancellationToken))
            {
                result = await m_plantProxy.SetSettings(authToken, gatewayId, dict, cancellationToken);
            }

            return result;
        }
    }
}
