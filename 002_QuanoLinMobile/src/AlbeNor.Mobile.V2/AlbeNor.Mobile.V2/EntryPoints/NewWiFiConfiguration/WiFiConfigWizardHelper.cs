using System.Linq;
using BrineNex.Common.Communications.Models;
using BrineNex.Mobile.WiFiConfiguration;
using BrineNex.Mobile.WiFiConfiguration.Wizards;
using UtilsLite.Droid.RuntimePermissions;
using QuanoLin.Mobile.Core;
using QuanoLin.Mobile.Core.Configuration;
using QuanoLin.Mobile.Infrastructure;
using UtilsLite.Droid;
using UtilsLite.Patterns;
using UtilsLite.Wizards;
using Application = Android.App.Application;
using Build = Android.OS.Build;

namespace QuanoLin.Mobile.NewWiFiConfiguration
{
	public class WiFiConfigWizardHelper
	{
		public readonly Injectable<IAppSettings> AppSettings = new Injectable<IAppSettings>();
		public readonly Injectable<ReadOnlyAppState> AppState = new Injectable<ReadOnlyAppState>();

		public readonly Injectable<Entities.Repos.IDatabase> Database = new Injectable<Entities.Repos.IDatabase>();
		public readonly Injectable<GeolocationManager> GeolocationManager = new Injectable<GeolocationManager>();
        public readonly Injectable<IWiFiConfigSettings> WiFiConfigSettings = new Injectable<IWiFiConfigSettings>();
        public readonly Injectable<GooglePlayServicesHelper> GooglePlayServicesHelper = new Injectable<GooglePlayServicesHelper>();

		public WizardContext CreateContext()
		{
			var login = Database._.Logins.TryGetMostRecent();

			var context = new WizardContext();

			var isGoogleApiPresent = GooglePlayServicesHelper._.IsGooglePlayServicesAvailable();
			WizardContextHelper.IsGoogleApiPresent(context, isGoogleApiPresent);

			WizardContextHelper.MobileOperatingSystem(context, eMobileOperatingSystemDTO.Android);

			WizardContextHelper.RemoteGwThermoAccessPointSsid(context, WiFiConfigSettings._.RemoteGwThermoAccessPointSsid);

			// Per come e' strutturata la TheCheckIsServerAvailableStep, i dati relativi alle URLs del 
			// portale remoto per GW sono da passare nel contesto del Wizard.
			WizardContextHelper.WiFiConfigReadUrl(
				context,
				AppSettings._.WiFiConfigReadUrl(AppState._.AppOptions));

			WizardContextHelper.WiFiConfigWriteUrl(
				context,
				AppSettings._.WiFiConfigWriteUrl(AppState._.AppOptions));

			// In realta' qui viene passato l'AppId  "QuanoLin" richiamandolo direttamente
			// e definendolo con il nuovo nome, per ovviare all'errore riscontrato in fase di 
			// login su "Syvono Gateway" dovuto al problema nello SwitchTheSessionToServer.
			WizardContextHelper.AppId(context, "com.calvidex.velis");

			// E' il livello delle API, es. 27
			WizardContextHelper.AndroidApiLevel(context, (int)Build.VERSION.SdkInt);

			WizardContextHelper.IsGeolocationActive(context, () => GeolocationManager._.IsGeolocationActive());
			WizardContextHelper.AccessFineLocationPermissionsGranted(context, () => RuntimePermissionsHelper.HasAccessFineLocationRuntimePermissions(Application.Context));

			// Questo e' il caso in cui le API del device sono piu' elevate del 23...
			if (WizardContextHelper.IsAndroidMarshmallowOrAbove(context))
			{
				WizardContextHelper.WiFiScanPermissionsGranted(context, () => RuntimePermissionsHelper.HasAccessFineLocationRuntimePermissions(Application.Context));
			}

			if (login?.RememberMe() == true)
			{
				// Rimuove la parte Syvono come PA e GA in quanto potrebbe portare a degli errori
				// negli step successivi...
				var userName = AppOptions.StripOptionsFromUser(login.UserName);

				WizardContextHelper.UserName(context, userName);
				WizardContextHelper.UserDisplayName(context, login.UserDisplayName());

				WizardContextHelper.CountryCode(context, login.CountryCode);
				WizardContextHelper.MySerials(context, Database._.Plants.All().Select(x => x.GatewaySerial));

				var countryBounds = login.CountryBounds;

				if (countryBounds != null)
				{
					WizardContextHelper.MapCountryBounds(context, new MapCameraBounds
					{
						NeLatitude = countryBounds.NeLatitude,
						NeLongitude = countryBounds.NeLongitude,
						SwLatitude = countryBounds.SwLatitude,
						SwLongitude = countryBounds.SwLongitude
					});

					WizardContextHelper.MapCountryMarker(context, new MapCircle
					{
						Latitude = countryBounds.MarkerLatitude,
						Longitude = countryBounds.MarkerLongitude,
						Radius = 100
					});
				}
			}
			else
			{
				WizardContextHelper.UserName(context, null);
				WizardContextHelper.UserDisplayName(context, null);
				WizardContextHelper.CountryCode(context, null);
			}

			return (WizardContext)context.Freeze();
		}
	}
}
