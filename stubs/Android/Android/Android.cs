// Stand-in for the Android namespace (Android platform): Manifest.Permission names and the platform's own Resource ids.
namespace Android
{
    public static class Manifest
    {
        public static class Permission
        {
            public const string AccessCoarseLocation = "android.permission.ACCESS_COARSE_LOCATION";
            public const string AccessFineLocation = "android.permission.ACCESS_FINE_LOCATION";
        }
    }

    /// <summary>The platform's resources (android.R), with their platform values.</summary>
    public static class Resource
    {
        public static class Attribute
        {
            public const int SelectableItemBackground = 16843534;
        }

        public static class Id
        {
            public const int Content = 16908290;
            public const int Message = 16908299;
        }
    }
}
