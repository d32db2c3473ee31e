/*
 * Holds one static, lazily injected token renewal service shared by every proxy class derived from
 * this base.
 */
using UtilsLite.Patterns;

namespace QuanoLin.Mobile.Communications.Proxies
{
	public abstract class ProxyWithAuthTokenRenewalBase
	{
		protected ProxyWithAuthTokenRenewalBase()
		{
		}

		public static readonly LazyInjectable<IAuthTokenRenewalService> RenewalService = new LazyInjectable<IAuthTokenRenewalService>();
	}
}
