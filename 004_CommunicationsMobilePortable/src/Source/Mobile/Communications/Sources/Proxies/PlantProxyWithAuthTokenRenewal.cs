/*
 * Wraps another IPlantProxy so that each plant operation gets one retry after an authentication
 * token renewal. Every public method forwards its arguments unchanged to the wrapped proxy. When
 * the response status is MethodNotAllowed, it asks the passed AuthToken to renew itself through
 * RenewalService, which is inherited from ProxyWithAuthTokenRenewalBase. The wrapped call is
 * repeated, once, only when renewal reports success, using the same token object and cancellation
 * token; otherwise the first result goes back to the caller. Other status codes, including
 * success, pass straight through after a single call.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BrineNex.Common.Communications.Models;
using BrineNex.Common.Communications.Models.Velis;
using UtilsLite;
using UtilsLite.Diagnostics;

namespace QuanoLin.Mobile.Communications.Proxies
{
    /// <summary>
    /// Implements IPlantProxy itself, so callers can take it in place of the wrapped proxy without
    /// handling renewal on their own.
    /// </summary>
    public class PlantProxyWithAuthTokenRenewal : ProxyWithAuthTokenRenewalBase, IPlantProxy
    {
        /// <summary>
        /// The proxy that performs the requests; it is set once in the constructor and never
        /// replaced, so every method here talks to the same instance.
        /// </summary>
        private readonly IPlantProxy m_plantProxy;

        public PlantProxyWithAuthTokenRenewal(IPlantProxy plantProxy)
        {
            // Rejects a null inner proxy at construction, since every method dereferences
            // m_plantProxy without its own null check.
            Check.That<PreCondition>().WithId("150922113930").IsNotNull(plantProxy);

            m_plantProxy = plantProxy;
        }

        public async Task<ProxyResult<List<VelisPlantDTO>>> AllMy(AuthToken authToken, String appId, CancellationToken cancellationToken)
        {
            // The first attempt uses the token exactly as the caller supplied it.
            ProxyResult<List<VelisPlantDTO>> result = await m_plantProxy.AllMy(authToken, appId, cancellationToken);

            // Only a MethodNotAllowed status starts renewal; any other code, successful or not, is
            // returned unchanged after this single call.
            if (result.StatusCode == System.Net.HttpStatusCode.MethodNotAllowed)
            {
                // Renewal also receives the caller's cancellation token, so cancelling can end the
                // sequence between the two attempts.
                Boolean shouldRetry = await authToken.TryRenewAsync(RenewalService, cancellationToken);
                if (shouldRetry)
                {
                    // The retry passes the same authToken instance, so it runs with whatever state
                    // TryRenewAsync left on it. Its result replaces the first one even if it is
                    // again MethodNotAllowed, and no second renewal follows.
                    result = await m_plantProxy.AllMy(authToken, appId, cancellationToken);
                }
            }

            // Worked trace: the first call gives 405, renewal returns true, and the retry gives
            // 200 with a list, so the caller gets the 200 result. If renewal had returned false,
            // the original 405 result would be returned here.
            return result;
        }

        /// <summary>
        /// Same single-retry pattern as AllMy; gatewayId and plantName go unchanged to both
        /// attempts.
        /// </summary>
        public async Task<ProxyResult<Null>> RenamePlant(AuthToken authToken, String gatewayId, String plantName, CancellationToken cancellationToken)
        {
            ProxyResult<Null> result = await m_plantProxy.RenamePlant(authToken, gatewayId, plantName, cancellationToken);

            if (result.StatusCode == System.Net.HttpStatusCode.MethodNotAllowed)
            {
                Boolean shouldRetry = await authToken.TryRenewAsync(RenewalService, cancellationToken);
                if (shouldRetry)
                {
                    result = await m_plantProxy.RenamePlant(authToken, gatewayId, plantName, cancellationToken);
                }
            }

            return result;
        }

        /// <summary>
        /// The retry receives the same location argument as the first call, so both attempts send
        /// the same location.
        /// </summary>
        public async Task<ProxyResult<Null>> SetLocation(AuthToken authToken, String gatewayId, LocationDTO location, CancellationToken cancellationToken)
        {
            ProxyResult<Null> result = await m_plantProxy.SetLocation(authToken, gatewayId, location, cancellationToken);

            if (result.StatusCode == System.Net.HttpStatusCode.MethodNotAllowed)
            {
                Boolean shouldRetry = await authToken.TryRenewAsync(RenewalService, cancellationToken);
                if (shouldRetry)
                {
                    result = await m_plantProxy.SetLocation(authToken, gatewayId, location, cancellationToken);
                }
            }

            return result;
        }

        /// <summary>
        /// The inner removal is repeated only after a 405 reply to the first attempt; a failed
        /// renewal leaves that 405 as the result.
        /// </summary>
        public async Task<ProxyResult<Null>> RemovePlant(AuthToken authToken, String gatewayId, CancellationToken cancellationToken)
        {
            ProxyResult<Null> result = await m_plantProxy.RemovePlant(authToken, gatewayId, cancellationToken);

            if (result.StatusCode == System.Net.HttpStatusCode.MethodNotAllowed)
            {
                Boolean shouldRetry = await authToken.TryRenewAsync(RenewalService, cancellationToken);
                if (shouldRetry)
                {
                    result = await m_plantProxy.RemovePlant(authToken, gatewayId, cancellationToken);
                }
            }

            return result;
        }

        /// <summary>
        /// The notify flag is forwarded as given to both attempts.
        /// </summary>
        public async Task<ProxyResult<Null>> SetNotifyOnErrorsPreference(AuthToken authToken, String gatewayId, Boolean notify, CancellationToken cancellationToken)
        {
            ProxyResult<Null> result = await m_plantProxy.SetNotifyOnErrorsPreference(authToken, gatewayId, notify, cancellationToken);

            if (result.StatusCode == System.Net.HttpStatusCode.MethodNotAllowed)
            {
                Boolean shouldRetry = await authToken.TryRenewAsync(RenewalService, cancellationToken);
                if (shouldRetry)
                {
                    result = await m_plantProxy.SetNotifyOnErrorsPreference(authToken, gatewayId, notify, cancellationToken);
                }
            }

            return result;
        }

        /// <summary>
        /// Differs from SetNotifyOnErrorsPreference only in which inner method it calls; the
        /// renewal and retry steps are the same.
        /// </summary>
        public async Task<ProxyResult<Null>> SetNotifyOnReadyShowersPreference(AuthToken authToken, String gatewayId, Boolean notify, CancellationToken cancellationToken)
        {
            ProxyResult<Null> result = await m_plantProxy.SetNotifyOnReadyShowersPreference(authToken, gatewayId, notify, cancellationToken);

            if (result.StatusCode == System.Net.HttpStatusCode.MethodNotAllowed)
            {
                Boolean shouldRetry = await authToken.TryRenewAsync(RenewalService, cancellationToken);
                if (shouldRetry)
                {
                    result = await m_plantProxy.SetNotifyOnReadyShowersPreference(authToken, gatewayId, notify, cancellationToken);
                }
            }

            return result;
        }

        /// <summary>
        /// Same shape again. A true renewal result means exactly two inner calls; anything else
        /// means exactly one.
        /// </summary>
        public async Task<ProxyResult<Null>> SetNotifyOnCondensateTankFullPreference(AuthToken authToken, String gatewayId, Boolean notify, CancellationToken cancellationToken)
        {
            ProxyResult<Null> result = await m_plantProxy.SetNotifyOnCondensateTankFullPreference(authToken, gatewayId, notify, cancellationToken);

            if (result.StatusCode == System.Net.HttpStatusCode.MethodNotAllowed)
            {
                Boolean shouldRetry = await authToken.TryRenewAsync(RenewalService, cancellationToken);
                if (shouldRetry)
                {
                    result = await m_plantProxy.SetNotifyOnCondensateTankFullPreference(authToken, gatewayId, notify, cancellationToken);
                }
            }

            return result;
        }

        /// <summary>
        /// The returned list is whatever the wrapped proxy produced on the last attempt made; this
        /// method does not inspect it.
        /// </summary>
        public async Task<ProxyResult<List<FuncStepItemDTO>>> GetFuncStepItems(AuthToken authToken, String gatewayId, CancellationToken cancellationToken)
        {
            ProxyResult<List<FuncStepItemDTO>> result = await m_plantProxy.GetFuncStepItems(authToken, gatewayId, cancellationToken);

            if (result.StatusCode == System.Net.HttpStatusCode.MethodNotAllowed)
            {
                Boolean shouldRetry = await authToken.TryRenewAsync(RenewalService, cancellationToken);
                if (shouldRetry)
                {
                    result = await m_plantProxy.GetFuncStepItems(authToken, gatewayId, cancellationToken);
                }
            }

            return result;
        }

        /// <summary>
        /// The reset type is forwarded unchanged, so a retry requests the same kind of reset as the
        /// first attempt.
        /// </summary>
        public async Task<ProxyResult<Null>> Reset(AuthToken authToken, String gatewayId, eGwResetTypeDTO type, CancellationToken cancellationToken)
        {
            ProxyResult<Null> result = await m_plantProxy.Reset(authToken, gatewayId, type, cancellationToken);

            if (result.StatusCode == System.Net.HttpStatusCode.MethodNotAllowed)
            {
                Boolean shouldRetry = await authToken.TryRenewAsync(RenewalService, cancellationToken);
                if (shouldRetry)
                {
                    result = await m_plantProxy.Reset(authToken, gatewayId, type, cancellationToken);
                }
            }

            return result;
        }

        /// <summary>
        /// The consumption settings object is passed as received to both the first attempt and any
        /// retry.
        /// </summary>
        public async Task<ProxyResult<Null>> ConsumptionsSettings(AuthToken authToken, String gatewayId, ConsumptionsSettingsDTO consumptionSettings, CancellationToken cancellationToken)
        {
            ProxyResult<Null> result = await m_plantProxy.ConsumptionsSettings(authToken, gatewayId, consumptionSettings, cancellationToken);

            if (result.StatusCode == System.Net.HttpStatusCode.MethodNotAllowed)
            {
                Boolean shouldRetry = await authToken.TryRenewAsync(RenewalService, cancellationToken);
                if (shouldRetry)
                {
                    result = await m_plantProxy.ConsumptionsSettings(authToken, gatewayId, consumptionSettings, cancellationToken);
                }
            }

            return result;
        }

        /// <summary>
        /// Returns gateway information from whichever attempt ran last. That is the first call when
        /// its status isn't 405 or renewal fails, and the retry otherwise.
        /// </summary>
        public async Task<ProxyResult<GatewayInfoDTO>> GatewayInfo(AuthToken authToken, String gatewayId, CancellationToken cancellationToken)
        {
            ProxyResult<GatewayInfoDTO> result = await m_plantProxy.GatewayInfo(authToken, gatewayId, cancellationToken);

            if (result.StatusCode == System.Net.HttpStatusCode.MethodNotAllowed)
            {
                Boolean shouldRetry = await authToken.TryRenewAsync(RenewalService, cancellationToken);
                if (shouldRetry)
                {
                    result = await m_plantProxy.GatewayInfo(authToken, gatewayId, cancellationToken);
                }
            }

            return result;
        }

        /// <summary>
        /// The caller's GoogleMapsData argument is forwarded to both attempts under the same name.
        /// </summary>
        public async Task<ProxyResult<Null>> SetGmapsLocation(AuthToken authToken, String gatewayId, GoogleMapsDataDTO GoogleMapsData, CancellationToken cancellationToken)
        {
            ProxyResult<Null> result = await m_plantProxy.SetGmapsLocation(authToken, gatewayId, GoogleMapsData, cancellationToken);

            if (result.StatusCode == System.Net.HttpStatusCode.MethodNotAllowed)
            {
                Boolean shouldRetry = await authToken.TryRenewAsync(RenewalService, cancellationToken);
                if (shouldRetry)
                {
                    result = await m_plantProxy.SetGmapsLocation(authToken, gatewayId, GoogleMapsData, cancellationToken);
                }
            }

            return result;
        }

        /// <summary>
        /// Last wrapper in the class; it follows the same rule: at most one renewal and one retry
        /// per call.
        /// </summary>
        public async Task<ProxyResult<Null>> RenamePlantEtc(AuthToken authToken, String gatewayId, RenamePlantEtcDTO renamePlantEtc, CancellationToken cancellationToken)
        {
            ProxyResult<Null> result = await m_plantProxy.RenamePlantEtc(authToken, gatewayId, renamePlantEtc, cancellationToken);

            if (result.StatusCode == System.Net.HttpStatusCode.MethodNotAllowed)
            {
                Boolean shouldRetry = await authToken.TryRenewAsync(RenewalService, cancellationToken);
                if (shouldRetry)
                {
                    result = await m_plantProxy.RenamePlantEtc(authToken, gatewayId, renamePlantEtc, cancellationToken);
                }
            }

            return result;
        }
    }
}
