/*
 * Wraps another plant data proxy so that each call gets one retry after an auth token renewal.
 * Every method forwards its arguments unchanged to the inner proxy. If the reply's status code is
 * 405 MethodNotAllowed, it asks the token to renew itself through the inherited
 * RenewalService.Value. Only when that reports success does it repeat the same call once, with the
 * same token object. Whatever the second call returns is passed back as is, and when renewal fails
 * the first 405 result is returned. The wrapped proxy is the only state the class keeps.
 */
namespace QuanoLin.Mobile.Communications.Proxies
{
	using System.Collections.Generic;
	using System.Runtime.CompilerServices;
	using System.Threading;
	using BrineNex.Common.Communications.Models;
	using BrineNex.Common.Communications.Models.Velis;
	using QuanoLin.Mobile.Entities;
    using UtilsLite;
    using UtilsLite.Diagnostics;

    /// <summary>
    /// Exposes the same ISlpPlantDataProxy interface as the proxy it wraps, so it can stand
    /// wherever the inner proxy was used, and callers see no change in method shapes.
    /// </summary>
    public class SlpPlantDataProxyWithAuthTokenRenewal : ProxyWithAuthTokenRenewalBase, ISlpPlantDataProxy
	{


		#region Ctors

		public SlpPlantDataProxyWithAuthTokenRenewal(ISlpPlantDataProxy plantProxy)
		{
			// A null inner proxy is rejected here, at construction, by this precondition check
			// with its own id, rather than surfacing on the first call.
			Check.That<PreCondition>().WithId("181018122003").IsNotNull( plantProxy);

			m_plantProxy = plantProxy;
		}


		#endregion // Ctors




		#region Interface ISlpPlantDataProxy implementation

		/// <summary>
		/// Each call here reaches the inner proxy at most twice: once at first, and once more only
		/// after a successful renewal.
		/// </summary>
		public async System.Threading.Tasks.Task<ProxyResult<SlpPlantDataDTO>> GetData(AuthToken authToken, string gatewayId, CancellationToken cancellationToken)
		{
			var result = await m_plantProxy.GetData(authToken, gatewayId, cancellationToken);

			// Only 405 is read as a sign that the token needs renewing; every other status,
			// success or error, is returned straight away without touching the token.
			if (result.StatusCode == System.Net.HttpStatusCode.MethodNotAllowed)
			{
				// The caller's cancellation token is passed to the renewal as well as to both
				// calls of the inner proxy.
				var renewed = await authToken.TryRenewAsync( RenewalService.Value, cancellationToken );

				if (renewed)
				{
					// The retry reuses the token object that TryRenewAsync was called on; if this
					// retry also returns 405, no second renewal is tried and that result is
					// returned.
					result = await m_plantProxy.GetData(authToken, gatewayId, cancellationToken);
				}
			}

			return result;
		}

		public async System.Threading.Tasks.Task<ProxyResult<Null>> Switch(AuthToken authToken, string gatewayId, bool turnOn, CancellationToken cancellationToken)
		{
			var result = await m_plantProxy.Switch(authToken, gatewayId, turnOn, cancellationToken);

			// This method and each one below repeat the GetData pattern with only the inner call
			// and its arguments changed, so a change to the renewal rule must be made in every
			// method.
			if (result.StatusCode == System.Net.HttpStatusCode.MethodNotAllowed)
			{
				var renewed = await authToken.TryRenewAsync( RenewalService.Value, cancellationToken );

				if (renewed)
				{
					// turnOn is resent unchanged, so the retry asks for the same on or off state
					// as the first attempt.
					result = await m_plantProxy.Switch(authToken, gatewayId, turnOn, cancellationToken);
				}
			}

			return result;
		}

		public async System.Threading.Tasks.Task<ProxyResult<Null>> SetPlantMode(AuthToken authToken, string gatewayId, eSlpPlantMode newMode, eSlpPlantMode oldMode, CancellationToken cancellationToken)
		{
			var result = await m_plantProxy.SetPlantMode(authToken, gatewayId, newMode, oldMode, cancellationToken);

			if (result.StatusCode == System.Net.HttpStatusCode.MethodNotAllowed)
			{
				var renewed = await authToken.TryRenewAsync( RenewalService.Value, cancellationToken );

				if (renewed)
				{
					// Both newMode and oldMode are resent unchanged in the retry.
					result = await m_plantProxy.SetPlantMode(authToken, gatewayId, newMode, oldMode, cancellationToken);
				}
			}

			return result;
		}

		public async System.Threading.Tasks.Task<ProxyResult<Null>> SetTemperatures(AuthToken authToken, string gatewayId, ChangeValueDTO<ComfortAndReducedTempDTO> data, CancellationToken cancellationToken)
		{
			var result = await m_plantProxy.SetTemperatures(authToken, gatewayId, data, cancellationToken);

			if (result.StatusCode == System.Net.HttpStatusCode.MethodNotAllowed)
			{
				var renewed = await authToken.TryRenewAsync( RenewalService.Value, cancellationToken );

				if (renewed)
				{
					// The same ChangeValueDTO instance given to the first attempt is passed to the
					// retry.
					result = await m_plantProxy.SetTemperatures(authToken, gatewayId, data, cancellationToken);
				}
			}

			return result;
		}

        public async System.Threading.Tasks.Task<ProxyResult<Null>> TurnBoostOn(AuthToken authToken, string gatewayId, CancellationToken cancellationToken)
        {
            var result = await m_plantProxy.TurnBoostOn(authToken, gatewayId, cancellationToken);

            if (result.StatusCode == System.Net.HttpStatusCode.MethodNotAllowed)
            {
                var renewed = await authToken.TryRenewAsync(RenewalService.Value, cancellationToken);

                if (renewed)
                {
                    result = await m_plantProxy.TurnBoostOn(authToken, gatewayId, cancellationToken);
                }
            }

            return result;
        }

        public async System.Threading.Tasks.Task<ProxyResult<Null>> TurnBoostOff(AuthToken authToken, string gatewayId, CancellationToken cancellationToken)
        {
            var result = await m_plantProxy.TurnBoostOff(authToken, gatewayId, cancellationToken);

            if (result.StatusCode == System.Net.HttpStatusCode.MethodNotAllowed)
            {
                var renewed = await authToken.TryRenewAsync(RenewalService.Value, cancellationToken);

                if (renewed)
                {
                    result = await m_plantProxy.TurnBoostOff(authToken, gatewayId, cancellationToken);
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the settings map from whichever attempt ran last; when renewal fails this is the
        /// first, 405 result.
        /// </summary>
        public async System.Threading.Tasks.Task<ProxyResult<Dictionary<ePlantSettingIdDTO, decimal>>> GetSettings(AuthToken authToken, string gatewayId, CancellationToken cancellationToken)
        {
            var result = await m_plantProxy.GetSettings(authToken, gatewayId, cancellationToken);

            if (result.StatusCode == System.Net.HttpStatusCode.MethodNotAllowed)
            {
                var renewed = await authToken.TryRenewAsync(RenewalService.Value, cancellationToken);

                if (renewed)
                {
                    result = await m_plantProxy.GetSettings(authToken, gatewayId, cancellationToken);
                }
            }

            return result;
        }

        public async System.Threading.Tasks.Task<ProxyResult<Null>> SetSettings(AuthToken authToken, string gatewayId, IDictionary<ePlantSettingIdDTO,ChangeValueDTO<decimal>> dict, CancellationToken cancellationToken)
        {
            var result = await m_plantProxy.SetSettings(authToken, gatewayId, dict, cancellationToken);

            if (result.StatusCode == System.Net.HttpStatusCode.MethodNotAllowed)
            {
                var renewed = await authToken.TryRenewAsync(RenewalService.Value, cancellationToken);

                if (renewed)
                {
                    // The same dictionary reference goes to both attempts, so the retry sends the
                    // same entries.
                    result = await m_plantProxy.SetSettings(authToken, gatewayId, dict, cancellationToken);
                }
            }

            return result;
        }

        public async System.Threading.Tasks.Task<ProxyResult<Null>> SetOperativeMode(AuthToken authToken, string gatewayId, eSlpOperativeMode newMode, eSlpOperativeMode oldMode, CancellationToken cancellationToken)
        {
            var result = await m_plantProxy.SetOperativeMode(authToken, gatewayId, newMode, oldMode, cancellationToken);

            if (result.StatusCode == System.Net.HttpStatusCode.MethodNotAllowed)
            {
                var renewed = await authToken.TryRenewAsync(RenewalService.Value, cancellationToken);

                if (renewed)
                {
                    result = await m_plantProxy.SetOperativeMode(authToken, gatewayId, newMode, oldMode, cancellationToken);
                }
            }

            return result;
        }

        public async System.Threading.Tasks.Task<ProxyResult<Null>> SetHoliday(AuthToken authToken, string gatewayId, System.DateTime? newValue, System.DateTime? oldValue, CancellationToken cancellationToken)
        {
            var result = await m_plantProxy.SetHoliday(authToken, gatewayId, newValue, oldValue, cancellationToken);

            if (result.StatusCode == System.Net.HttpStatusCode.MethodNotAllowed)
            {
                var renewed = await authToken.TryRenewAsync(RenewalService.Value, cancellationToken);

                if (renewed)
                {
                    // Nullable dates are forwarded exactly as given, so null values reach the
                    // retry in the same form.
                    result = await m_plantProxy.SetHoliday(authToken, gatewayId, newValue, oldValue, cancellationToken);
                }
            }

            return result;
        }

        #endregion






        #region Private fields

        /// <summary>
        /// The wrapped proxy that does the actual calls; set once in the constructor after its null
        /// check and not changed afterwards.
        /// </summary>
        private readonly ISlpPlantDataProxy m_plantProxy;
		#endregion // Private fields

    }
}
