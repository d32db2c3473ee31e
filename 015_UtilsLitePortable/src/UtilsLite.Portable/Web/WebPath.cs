namespace UtilsLite.Web
{
    /// <summary>Paths of URLs.</summary>
    public static class WebPath
    {
        /// <summary>Joins two parts of a URL with exactly one '/' between them.</summary>
        public static string Combine(string left, string right)
        {
            return left.TrimEnd('/') + "/" + right.TrimStart('/');
        }
    }
}
