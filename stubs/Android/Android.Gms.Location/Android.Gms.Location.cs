// Stand-in for Android.Gms.Location (Google Play Services): the fused location provider gives the phone's last known position.
using System.Threading.Tasks;
using Android.Content;
using Android.Locations;

namespace Android.Gms.Location
{
    public class FusedLocationProviderClient : Java.Lang.Object
    {
        internal FusedLocationProviderClient()
        {
        }

        public Task<Android.Locations.Location> GetLastLocationAsync()
        {
            return Task.FromResult(QuanoLin.AndroidStandIn.Host.LastLocation("fused"));
        }
    }

    public static class LocationServices
    {
        public static FusedLocationProviderClient GetFusedLocationProviderClient(Context context)
        {
            return new FusedLocationProviderClient();
        }
    }
}
