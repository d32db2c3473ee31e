// Stand-in for Android.Locations (Android platform): the phone's location: a last known position, and updates that
// never come (the phone does not move).
using System;
using Android.OS;

namespace Android.Locations
{
    public enum Availability
    {
        OutOfService = 0,
        TemporarilyUnavailable = 1,
        Available = 2,
    }

    public interface ILocationListener
    {
        void OnLocationChanged(Location location);
        void OnProviderDisabled(string provider);
        void OnProviderEnabled(string provider);
        void OnStatusChanged(string provider, Availability status, Bundle extras);
    }

    public class Location : Java.Lang.Object
    {
        public Location(string provider)
        {
            Provider = provider;
        }

        public string Provider { get; }

        public double Latitude { get; set; }

        public double Longitude { get; set; }

        public float Accuracy { get; set; }

        public long Time { get; set; }
    }

    public class LocationManager : Java.Lang.Object
    {
        public const string GpsProvider = "gps";
        public const string NetworkProvider = "network";

        internal LocationManager()
        {
        }

        /// <summary>The phone's last known position (QuanoLin.AndroidStandIn.Host.LastLocation).</summary>
        public Location GetLastKnownLocation(string provider)
        {
            return QuanoLin.AndroidStandIn.Host.LastLocation(provider);
        }

        public bool IsProviderEnabled(string provider)
        {
            // Always true here, for any provider; Android reports whether that provider is turned
            // on.
            return true;
        }

        /// <summary>
        /// The listener is never called here; Android sends it OnLocationChanged as the position
        /// changes.
        /// </summary>
        public void RequestLocationUpdates(string provider, long minTime, float minDistance, ILocationListener listener)
        {
        }

        public void RemoveUpdates(ILocationListener listener)
        {
        }
    }
}
