/*
 * Reports whether Google Play Services can be used, and logs the reason when they cannot.
 */
using Android.App;
using Android.Gms.Common;
using QuanoLin.Mobile.Core;
using UtilsLite.Diagnostics;
using UtilsLite.Patterns;

namespace QuanoLin.Mobile.Infrastructure
{
	public class GooglePlayServicesHelper : DiagnosableObject
	{
		private readonly LazyInjectable<ReadOnlyAppState> m_appState = new LazyInjectable<ReadOnlyAppState>();

		public bool IsGooglePlayServicesAvailable()
		{
			// An app option can force the unavailable answer, which skips the real check and its
			// logging.
			if (this.m_appState.Value.AppOptions.ForceGooglePlayServicesUnavailable)
			{
				return false;
			}

			int result = GoogleApiAvailability.Instance.IsGooglePlayServicesAvailable(Application.Context);
			if (result != ConnectionResult.Success)
			{
				// Only user-resolvable errors have a specific description to log; all other codes
				// are logged as an unsupported device.
				if (GoogleApiAvailability.Instance.IsUserResolvableError(result))
				{
					string description = GoogleApiAvailability.Instance.GetErrorString(result);
					this.Logger.WriteWarning("Google Play Services is unavailable. Reason: " + description);
				}
				else
				{
					this.Logger.WriteWarning("Google Play Services is unavailable. Reason: this device is not supported");
				}
				return false;
			}

			this.Logger.WriteInfo("Google Play Services is available");
			return true;
		}
	}
}
