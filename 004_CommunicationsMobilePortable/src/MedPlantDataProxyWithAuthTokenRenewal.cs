using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BrineNex.Common.Communications.Models;
using BrineNex.Common.Communications.Models.Velis;
using QuanoLin.Mobile.Entities;
using UtilsLite;
using UtilsLite.Diagnostics;

namespace QuanoLin.Mobile.Communications.Proxies
{
    /// <summary>
    /// Decorator over another IMedPlantDataProxy: every member forwards to the wrapped proxy and
    /// repeats the call once after a successful token renewal. All members follow the same pattern,
    /// so a change to the retry rule must be made in each of them.
    /// </summary>
    public class MedPlantDataProxyWithAuthTokenRenewal : ProxyWithAuthTokenRenewalBase, IMedPlantDataProxy
    {
        private readonly IMedPlantDataProxy m_plantProxy;

        public MedPlantDataProxyWithAuthTokenRenewal(IMedPlantDataProxy plantProxy)
        {
            // Fails fast at construction, since every member dereferences the wrapped proxy
            // without a null check.
            Check.That<PreCondition>().WithId("170711163346").IsNotNull(plantProxy);
            this.m_plantProxy = plantProxy;
        }

        /// <summary>
        /// Obtains the used properties data for the <paramref name="gatewayId"/> gateway associated with <paramref name="authToken"/> authentication token.
        /// If the token is expired, but a renewal service exists, the service will be invoked once to renew the token.
        /// </summary>
        public async Task<ProxyResult<MedPlantDataDTO>> GetData(AuthToken authToken, string gatewayId, CancellationToken cancellationToken)
        {
            ProxyResult<MedPlantDataDTO> resultWrapper = await this.m_plantProxy.GetData(authToken, gatewayId, cancellationToken);
            // Only a 405 MethodNotAllowed status triggers a renewal attempt; any other status,
            // success or failure, is returned straight away. The && short-circuits, so
            // TryRenewAsync is never invoked unless the first call came back with 405.
            if (resultWrapper.StatusCode == System.Net.HttpStatusCode.MethodNotAllowed
                && await authToken.TryRenewAsync(RenewalService._, cancellationToken))
            {
                // The same authToken instance is passed again, so this retry relies on
                // TryRenewAsync having updated that instance in place. The retry happens at most
                // once, and its result replaces the first one even if it is another 405.
                resultWrapper = await this.m_plantProxy.GetData(authToken, gatewayId, cancellationToken);
            }

            // If renewal returned false, the caller gets the original 405 result rather than an
            // exception.
            return resultWrapper;
        }

        /// <summary>
        /// Sets the Plant mode associated to use, associated with <paramref name="authToken"/> authentication token.
        /// If the token is expired, but a renewal service exists, the service will be invoked once to renew the token.
        /// </summary>
        public async Task<ProxyResult<Null>> SetPlantMode(AuthToken authToken, string gatewayId, eMedPlantMode mode, eMedPlantMode oldMode, CancellationToken cancellationToken)
        {
            ProxyResult<Null> resultWrapper = await this.m_plantProxy.SetPlantMode(authToken, gatewayId, mode, oldMode, cancellationToken);
            if (resultWrapper.StatusCode == System.Net.HttpStatusCode.MethodNotAllowed
                && await authToken.TryRenewAsync(RenewalService._, cancellationToken))
            {
                resultWrapper = await this.m_plantProxy.SetPlantMode(authToken, gatewayId, mode, oldMode, cancellationToken);
            }

            return resultWrapper;
        }

        /// <summary>
        /// Switch eco on/off associated to use, associated with <paramref name="authToken"/> authentication token.
        /// If the token is expired, but a renewal service exists, the service will be invoked once to renew the token.
        /// </summary>
        public async Task<ProxyResult<Null>> SwitchEco(AuthToken authToken, string gatewayId, bool turnOn, CancellationToken cancellationToken)
        {
            ProxyResult<Null> resultWrapper = await this.m_plantProxy.SwitchEco(authToken, gatewayId, turnOn, cancellationToken);
            if (resultWrapper.StatusCode == System.Net.HttpStatusCode.MethodNotAllowed
                && await authToken.TryRenewAsync(RenewalService._, cancellationToken))
            {
                resultWrapper = await this.m_plantProxy.SwitchEco(authToken, gatewayId, turnOn, cancellationToken);
            }

            return resultWrapper;
        }

        /// <summary>
        /// Switch the plant on/off, associated with <paramref name="authToken"/> authentication token.
        /// If the token is expired, but a renewal service exists, the service will be invoked once to renew the token.
        /// </summary>
        public async Task<ProxyResult<Null>> Switch(AuthToken authToken, string gatewayId, bool turnOn, CancellationToken cancellationToken)
        {
            ProxyResult<Null> resultWrapper = await this.m_plantProxy.Switch(authToken, gatewayId, turnOn, cancellationToken);
            if (resultWrapper.StatusCode == System.Net.HttpStatusCode.MethodNotAllowed
                && await authToken.TryRenewAsync(RenewalService._, cancellationToken))
            {
                resultWrapper = await this.m_plantProxy.Switch(authToken, gatewayId, turnOn, cancellationToken);
            }

            return resultWrapper;
        }

        /// <summary>
        /// Sets the temperature desired associated to use and eco mode active, associated with <paramref name="authToken"/> authentication token.
        /// If the token is expired, but a renewal service exists, the service will be invoked once to renew the token.
        /// </summary>
        public async Task<ProxyResult<Null>> SetRequestedTemperature(AuthToken authToken, string gatewayId, decimal newTemperature, decimal oldTemperature, bool ecoActive, CancellationToken cancellationToken)
        {
            ProxyResult<Null> resultWrapper = await this.m_plantProxy.SetRequestedTemperature(authToken, gatewayId, newTemperature, oldTemperature, ecoActive, cancellationToken);
            if (resultWrapper.StatusCode == System.Net.HttpStatusCode.MethodNotAllowed
                && await authToken.TryRenewAsync(RenewalService._, cancellationToken))
            {
                resultWrapper = await this.m_plantProxy.SetRequestedTemperature(authToken, gatewayId, newTemperature, oldTemperature, ecoActive, cancellationToken);
            }

            return resultWrapper;
        }

    /// <summary>
    /// Same single-retry rule as the members above. The settings dictionary comes back from the
    /// inner proxy unchanged; it is not merged across the two attempts.
    /// </summary>
    public async Task<ProxyResult<Dictionary<ePlantSettingIdDTO, decimal>>> GetSettings(AuthToken authToken, string gatewayId, eWheTypeDTO wheType, CancellationToken cancellationToken)
    {
        ProxyResult<Dictionary<ePlantSettingIdDTO, decimal>> resultWrapper = await this.m_plantProxy.GetSettings(authToken, gatewayId, wheType, cancellationToken);

        if (resultWrapper.StatusCode == System.Net.HttpStatusCode.MethodNotAllowed
            && await authToken.TryRenewAsync(RenewalService._, cancellationToken))
        {
            resultWrapper = await this.m_plantProxy.GetSettings(authToken, gatewayId, wheType, cancellationToken);
        }

        return resultWrapper;
    }


        /// <summary>
        /// The same dict instance is sent on both attempts, so the inner proxy must not consume or
        /// alter it on a 405 response.
        /// </summary>
        public async Task<ProxyResult<Null>> SetSettings(AuthToken authToken, string gatewayId, IDictionary<ePlantSettingIdDTO, ChangeValueDTO<decimal>> dict, CancellationToken cancellationToken)
        {
            ProxyResult<Null> resultWrapper = await this.m_plantProxy.SetSettings(authToken, gatewayId, dict, cancellationToken);

            if (resultWrapper.StatusCode == System.Net.HttpStatusCode.MethodNotAllowed
                && await authToken.TryRenewAsync(RenewalService._, cancellationToken))
            {
                resultWrapper = await this.m_plantProxy.SetSettings(authToken, gatewayId, dict, cancellationToken);
            }

            return resultWrapper;
        }

        /// <summary>
        /// Same single-retry rule as the members above. The cancellation token is passed to the
        /// renewal as well as to both calls, so cancelling can stop the operation between attempts.
        /// </summary>
        public async Task<ProxyResult<Null>> SwitchPowerOption(AuthToken authToken, string gatewayId, bool turnOn, CancellationToken cancellationToken)
        {
            ProxyResult<Null> resultWrapper = await this.m_plantProxy.SwitchPowerOption(authToken, gatewayId, turnOn, cancellationToken);

            if (resultWrapper.StatusCode == System.Net.HttpStatusCode.MethodNotAllowed
                && await authToken.TryRenewAsync(RenewalService._, cancellationToken))
            {
                resultWrapper = await this.m_plantProxy.SwitchPowerOption(authToken, gatewayId, turnOn, cancellationToken);
            }

            return resultWrapper;
        }
    }
}
