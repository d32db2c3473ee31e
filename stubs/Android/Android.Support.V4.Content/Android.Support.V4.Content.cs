// Stand-in for Android.Support.V4.Content (Android support library): only so that `using Android.Support.V4.Content;`
// resolves in the files that have it; the app uses none of its types.
namespace Android.Support.V4.Content
{
    internal static class NamespaceMarker
    {
    }
}
