using Android.App;
using Android.Content;
using Android.Locations;

namespace UtilsLite.Droid
{
    /// <summary>
    /// Tells whether the phone can locate itself (the location setting is on).
    /// </summary>
    public class GeolocationManager : IGeolocationManager
    {
        /// <summary>
        /// True when a location provider of the phone (GPS or network) is on.
        /// </summary>
        public bool IsGeolocationActive()
        {
            var locationManager = (LocationManager)Application.Context.GetSystemService(Context.LocationService);
            if (locationManager == null)
            {
                return false;
            }

            return locationManager.IsProviderEnabled(LocationManager.GpsProvider)
                || locationManager.IsProviderEnabled(LocationManager.NetworkProvider);
        }
    }
}
