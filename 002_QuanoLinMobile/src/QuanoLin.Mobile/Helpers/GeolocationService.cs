/*
 * Reads the device's position. GeolocationService asks the Android location manager for cached GPS
 * and network fixes, falls back to the fused Google Play location client when neither exists, and
 * wraps the result in DroidGpsCoords. CurrentPosition runs the same async lookup on a worker
 * session and blocks for a bounded time.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Gms.Location;
using Android.Locations;
using BrineNex.Mobile.WiFiConfiguration;
using UtilsLite.Droid.RuntimePermissions;
using UtilsLite.Patterns;
using UtilsLite.Threading;
using UtilsLite.Threading.Extensions;

namespace QuanoLin.Mobile.Infrastructure
{
	public class DroidGpsCoords : IGpsCoords
	{
		private readonly Location m_location;

		public DroidGpsCoords(Location location)
		{
			m_location = location;
		}

		public double Latitude
		{
			get
			{ return m_location.Latitude; }
		}

		public double Longitude
		{
			get
			{ return m_location.Longitude; }
		}

		/// <summary>
		/// Exposes the wrapped Android Location for code that needs more than the two coordinates.
		/// </summary>
		public Location DroidLocation
		{
			get
			{ return m_location; }
		}
	}

	public class GeolocationService : IGeolocationService
	{
		public readonly Injectable<MyActivityManager> ActivityManager = new Injectable<MyActivityManager>();
		public readonly Injectable<GooglePlayServicesHelper> GooglePlayServicesHelper = new Injectable<GooglePlayServicesHelper>();

		public async Task<IGpsCoords> CurrentPositionAsync()
		{
			// Without fine location permission no provider is queried and null is returned.
			if (RuntimePermissionsHelper.HasAccessFineLocationRuntimePermissions(Application.Context))
			{
				var locationManager = ((LocationManager) Application.Context.GetSystemService(Context.LocationService));

				var locationGps = locationManager//
					.GetLastKnownLocation(LocationManager.GpsProvider);
				var locationNetwork = locationManager//
					.GetLastKnownLocation(LocationManager.NetworkProvider);
				var location = DroidLocationHelper.BestLocation(locationGps, locationNetwork);

				if (location == null)
				{
					var activity = this.ActivityManager.Value.CurrentActivity;
					// The fused client needs an activity, so this fallback is skipped when Play
					// Services are unavailable or no activity is current.
					if (this.GooglePlayServicesHelper.Value.IsGooglePlayServicesAvailable() && activity != null)
					{
						location = await LocationServices.GetFusedLocationProviderClient(activity)
							.GetLastLocationAsync()
							.ConfigureAwait(false);
					}
				}

				return location != null
					? new DroidGpsCoords(location)
					: null;
			}

			return null;
		}

		public IGpsCoords CurrentPosition()
		{
			var session = WorkerPool
				.Default
				.BeginSession<IGpsCoords>();
			session
				.RunFunc(this.CurrentPositionAsync, defaultReturnValue: true);
			// Waits for at most 2 * 1000 before reading session.Result.
			session
				.WaitForCompletion(2 * 1000);

			return session.Result;
		}
	}
}
