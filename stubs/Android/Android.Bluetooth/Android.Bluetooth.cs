// Stand-in for Android.Bluetooth (Android platform): only so that `using Android.Bluetooth;` resolves; the app uses none of its types.
namespace Android.Bluetooth
{
    internal static class NamespaceMarker
    {
    }
}
