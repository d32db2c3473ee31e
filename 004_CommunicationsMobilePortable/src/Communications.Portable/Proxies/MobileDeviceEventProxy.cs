/*
 * Sends one mobile device event as a POST body to the notifyEvent endpoint, after checking that
 * neither the token nor the event is null.
 */
using BrineNex.Common.Communications.Models;
using System.Threading;
using System.Threading.Tasks;
using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Patterns;

namespace QuanoLin.Mobile.Communications.Proxies
{
	public class MobileDeviceEventProxy : ProxyBase, IMobileDeviceEventProxy
	{
		public Task<ProxyResult<Null>> NotifyEvent(AuthToken authToken, MobileDeviceEventDTO request, CancellationToken cancellationToken)
		{
			Check
				.That<PreCondition>()
				.WithId("190910161126").IsNotNull(authToken)
				.WithId("190910161136").IsNotNull(request);

			return Factory.Value
						.Create<Null>("mobileDeviceEvents/notifyEvent")
						.ExecutePostAsync(authToken, request, cancellationToken);
		}
	}
}
