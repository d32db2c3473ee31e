// Stand-in for Android.Content.PM (Android platform): permission results and screen orientations.
namespace Android.Content.PM
{
    public enum Permission
    {
        Granted = 0,
        Denied = -1,
    }

    public enum ScreenOrientation
    {
        Unspecified = -1,
        Portrait = 1,
    }
}
