/*
 * Wraps a mobile app proxy and reads the global demo-mode flag on every call. When demo mode is
 * off, each method forwards its arguments to the wrapped proxy and returns that proxy's result
 * unchanged. When demo mode is on, it waits k_delay milliseconds and returns a successful
 * status-200 result without calling the wrapped proxy.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

using UtilsLite;
using UtilsLite.Diagnostics;

using QuanoLin.Mobile.Core;
using BrineNex.Common.Communications.Models;
using QuanoLin.Mobile.Communications;
using QuanoLin.Mobile.Communications.Proxies;

namespace QuanoLin.Mobile.Demo
{
	public class MobileAppProxyDemo : ProxyDemoBase, IMobileAppProxy
	{
		//************************************************************************

		private readonly IMobileAppProxy m_mobileAppProxy;
		/// <summary>
		/// Milliseconds each demo-mode call waits before answering, so demo responses are not
		/// instant.
		/// </summary>
		const int k_delay = 500;

		//************************************************************************

		public MobileAppProxyDemo(IMobileAppProxy mobileAppProxy)
		{
			// The wrapped proxy is required even if demo mode is on at construction.
			Check.That<PreCondition>().WithId("710201001642").IsNotNull(mobileAppProxy);

			m_mobileAppProxy = mobileAppProxy;
		}

		public async Task<ProxyResult<bool>> CheckVersion(eMobileOperatingSystemDTO operatingSystem, Version appVersion, string appId, CancellationToken cancellationToken)
		{
			if (!AppState.Value.DemoMode)
				return await m_mobileAppProxy.CheckVersion(operatingSystem, appVersion, appId, cancellationToken);

			// If the token is cancelled during the wait, Task.Delay throws TaskCanceledException
			// and no demo result is returned.
			await Task.Delay(k_delay, cancellationToken);
			// In demo mode the version check always reports true.
			return new ProxyResult<bool>(success: true, statusCode: 200, result: true);
		}

		public async Task<ProxyResult<Null>> Register(AuthToken authToken, MobileAppRegistrationDTO registrationDTO, CancellationToken cancellationToken)
		{
			if (!AppState.Value.DemoMode)
				return await m_mobileAppProxy.Register(authToken, registrationDTO, cancellationToken);

			await Task.Delay(k_delay, cancellationToken);
			return new ProxyResult<Null>(success: true, statusCode: 200, result: Null.Instance);
		}

		public async Task<ProxyResult<Null>> Unregister(AuthToken authToken, string registrationId, CancellationToken cancellationToken)
		{
			if (!AppState.Value.DemoMode)
				return await m_mobileAppProxy.Unregister(authToken, registrationId, cancellationToken);

			await Task.Delay(k_delay, cancellationToken);
			return new ProxyResult<Null>(success: true, statusCode: 200, result: Null.Instance);
		}

		public async Task<ProxyResult<MobileDebugPropertiesDTO>> MobileDebugProperties(CancellationToken cancellationToken)
		{
			if (!AppState.Value.DemoMode)
				return await m_mobileAppProxy.MobileDebugProperties(cancellationToken);

			await Task.Delay(k_delay, cancellationToken);
			// A default-constructed DTO, so every debug property keeps its default value.
			var features = new MobileDebugPropertiesDTO();
			return new ProxyResult<MobileDebugPropertiesDTO>(success: true, statusCode: 200, result: features);
		}
	}
}
