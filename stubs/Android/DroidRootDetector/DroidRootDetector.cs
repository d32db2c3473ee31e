// Stand-in for DroidRootDetector (an Android-only root detection library): only so that `using DroidRootDetector;`
// resolves; the app uses none of its types (its root check goes through RootBeer).
namespace DroidRootDetector
{
    internal static class NamespaceMarker
    {
    }
}
