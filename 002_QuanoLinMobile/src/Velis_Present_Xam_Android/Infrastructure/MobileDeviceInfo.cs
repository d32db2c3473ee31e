/*
 * Holds the device description passed in by the caller together with the Android secure
 * ANDROID_ID, which is read once from the application context's content resolver during
 * construction.
 */
using QuanoLin.Mobile.Core.Infrastructure;
using Android.App;
using Android.Provider;

namespace QuanoLin.Mobile.Infrastructure
{
    public class MobileDeviceInfo : IMobileDeviceInfo
    {
        public MobileDeviceInfo(string manufacturer, string model, string operatingSystemVersion)
        {
            Manufacturer = manufacturer;
            Model = model;
            OperatingSystemVersion = operatingSystemVersion;
            MobileDeviceId = Settings.Secure.GetString(Application.Context.ContentResolver, Settings.Secure.AndroidId);
        }

        public string Manufacturer { get; }

        public string Model { get; }

        public string OperatingSystemVersion { get; }

        public string MobileDeviceId { get;  }
    }
}
