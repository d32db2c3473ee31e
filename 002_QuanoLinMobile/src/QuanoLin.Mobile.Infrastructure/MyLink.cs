namespace QuanoLin.Mobile.Infrastructure
{
    /// <summary>
    /// The addresses of the app's own links in its texts; <see cref="MyLinkActivity"/> opens them.
    /// </summary>
    public static class MyLink
    {
        public const string Scheme = "quanolin.link";

        public static class WiFiCfg
        {
            /// <summary>Skips the WiFi configuration and registers a gateway already on the network.</summary>
            public const string SkipWiFiConfig = Scheme + "://wificfg/skip";

            /// <summary>Configures a network that the gateway does not see.</summary>
            public const string ConfigHiddenNetwork = Scheme + "://wificfg/hidden";
        }
    }
}
