using Android.Content;
using Android.Gms.Maps.Model;
using Android.Locations;
using UtilsLite.Diagnostics;
using UtilsLite.Reflection;
using UtilsLite.TypeExt;

namespace QuanoLin.Mobile.Infrastructure
{
    public static class DroidLocationHelper
    {
        private const int k_twoMinutes = 1000 * 60 * 2;

        public static LatLng ToLatLng(this Location self)
        {
            Check.That<PreCondition>().WithId("190215121149").IsNotNull(self);

            return new LatLng(self.Latitude, self.Longitude);
        }

        /// Determines whether one Location reading is better than the current Location fix
        public static Location BestLocation(Location one, Location other)
        {
            if (one == null && other == null)
            {
                return null;
            }
            if (one == null)
            {
                return other;
            }
            if (other == null)
            {
                return one;
            }
            
            var timeDelta        = one.Time - other.Time;
            var isSignificantlyNewer  = timeDelta > k_twoMinutes;
            var isSignificantlyOlder  = timeDelta < -k_twoMinutes;
            var isNewer               = timeDelta > 0;

            if (isSignificantlyNewer)
            {
                return one;
            }
            if (isSignificantlyOlder)
            {
                return other;
            }

            // Check whether the new location fix is more or less accurate
            var accuracyDelta         = (int)(one.Accuracy - other.Accuracy);
            var isLessAccurate        = accuracyDelta > 0;
            var isMoreAccurate        = accuracyDelta < 0;
            var isSignificantlyLessAccurate = accuracyDelta > 200;

            // Check if the old and new location are from the same provider
            var isFromSameProvider = one.Provider == other.Provider;

            // Determine location quality using a combination of timeliness and accuracy
            if (isMoreAccurate)
            {
                return one;
            }
            if (isNewer && !isLessAccurate)
            {
                return one;
            }
            if (isNewer && !isSignificantlyLessAccurate && isFromSameProvider)
            {
                return one;
            }

            return other;
        }
    }
}
