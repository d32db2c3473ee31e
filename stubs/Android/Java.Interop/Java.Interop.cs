// Stand-in for Java.Interop (Xamarin.Android): only so that `using Java.Interop;` resolves; the app uses none of its types.
namespace Java.Interop
{
    internal static class NamespaceMarker
    {
    }
}
