namespace UtilsLite.Droid
{
    /// <summary>
    /// describes which geolocation operations are available on a device
    /// </summary>
    public interface IGeolocationManager
    {
        // http://developer.android.com/reference/android/provider/Settings.Secure.html
        bool IsGeolocationActive();
    }
}
