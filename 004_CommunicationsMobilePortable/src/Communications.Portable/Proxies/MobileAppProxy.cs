/*
 * Wraps the mobile-app server calls. Most methods first run precondition checks, then build a
 * relative address and send a GET or POST through Factory.Value, returning the pending ProxyResult
 * task. Register and Unregister need an authenticated token; the other calls send AuthToken.None.
 */
using BrineNex.Common.Communications.Infrastructure;
using BrineNex.Common.Communications.Models;
using System;
using System.Threading;
using System.Threading.Tasks;
using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Extensions;
using UtilsLite.Utility.Logging;

namespace QuanoLin.Mobile.Communications.Proxies
{
	public class MobileAppProxy : ProxyBase, IMobileAppProxy
	{
		/// <summary>
		/// Sends the credentials as path segments of an unauthenticated GET, and passes secure on
		/// to Create.
		/// </summary>
		public Task<ProxyResult<string>> Login(string usr, string pwd, bool secure, CancellationToken cancellationToken)
		{
			Check
				.That<PreCondition>()
				.WithId("710201000451").IsNotNullOrEmpty(usr, true)
				.WithId("710201000452").IsNotNullOrEmpty(pwd, true);

			// Escaping stops a slash or question mark in a credential from changing the route; for
			// example, "a/b" becomes "a%2Fb".
			var addr = "account/login/{0}/{1}".FormatMe(Uri.EscapeDataString(usr), Uri.EscapeDataString(pwd));

			return Factory.Value
						.Create<string>(addr, secure)
						.ExecuteGetAsync(AuthToken.None, cancellationToken);
		}

		public Task<ProxyResult<bool>> CheckVersion(eMobileOperatingSystemDTO operatingSystem, Version appVersion, string appId, CancellationToken cancellationToken)
		{
			Check
				.That<PreCondition>()
				.WithId("710201000453").IsTrue(EnumHelper<eMobileOperatingSystemDTO>.Contains(operatingSystem))
				.WithId("710201000454").IsNotNull(appVersion);

			// The enum gives its member name and Version gives its dotted form, so version 1.2.3
			// ends the path in "/1.2.3".
			var addr = "mobileApp/checkVersion/{0}/{1}".FormatMe(operatingSystem.ToString(), appVersion.ToString());

			return Factory.Value
						.Create<bool>(addr)
						.ExecuteGetAsync(AuthToken.None, cancellationToken);
		}

		public Task<ProxyResult<Null>> Register(AuthToken authToken, MobileAppRegistrationDTO registrationDTO, CancellationToken cancellationToken)
		{
			Check
				.That<PreCondition>()
				.WithId("710201000455").IsNotNull(authToken)
				.WithId("710201000456").IsTrue(authToken.Authenticated)
				.WithId("710201000457").IsNotNull(registrationDTO);

			// This runs only after the checks pass, so registrationDTO is not null when it is read
			// here.
			base.Logger.WriteInfo("DeviceUniqueId: " + registrationDTO.DeviceUniqueId);

			return Factory.Value
						.Create<Null>("mobileApp/register")
						.ExecutePostAsync(authToken, registrationDTO, cancellationToken);
		}

		public Task<ProxyResult<Null>> Unregister(AuthToken authToken, string registrationId, CancellationToken cancellationToken)
		{
			Check
				.That<PreCondition>()
				.WithId("150421144054").IsNotNull(authToken)
				.WithId("150421144100").IsTrue(authToken.Authenticated)
				.WithId("150421144104").IsNotNullOrEmpty(registrationId);

			return Factory.Value
						.Create<Null>("mobileApp/unregister")
						.ExecutePostAsync(authToken, registrationId, cancellationToken);
		}

		/// <summary>
		/// There is no precondition here, and the GET is sent with AuthToken.None.
		/// </summary>
		public Task<ProxyResult<MobileDebugPropertiesDTO>> MobileDebugProperties(CancellationToken cancellationToken)
		{
			return Factory.Value
						.Create<MobileDebugPropertiesDTO>("mobileApp/debugProps")
						.ExecuteGetAsync(AuthToken.None, cancellationToken);
		}
	}
}
