/*
 * Tracks the device language as a .NET culture. It starts as the process's current culture, and
 * Update replaces it with a culture built from Android's default locale.
 */
namespace QuanoLin.Mobile.Infrastructure
{
    using System.Globalization;
    using Java.Util;

    using UtilsLite.Diagnostics;
    
    public static class SystemCulture
    {
        public static void Update()
        {
            try
            {
                // Java locale names use an underscore, so en_US becomes en-US, the form
                // CultureInfo accepts.
                var androidLocale = Locale.Default.ToString().Replace("_", "-");

                // Android reports Indonesian with the legacy code "in"
                if (androidLocale.StartsWith("in", System.StringComparison.CurrentCultureIgnoreCase))
                {
                    androidLocale = "id";
                }

                ms_culture = CultureInfo.GetCultureInfo(androidLocale);
            }
            catch(System.Exception ex)
            {
                // If CultureInfo does not know the name, the exception is passed to the exception
                // manager and the previous culture is kept.
                ms_exceptionManager.Manage(ex);
            }
        }

        public static CultureInfo Current
        {
            get
            {
                return ms_culture;
            }
        }
        private static CultureInfo ms_culture = CultureInfo.CurrentCulture;
        private static readonly ExceptionManagerProxy ms_exceptionManager = new ExceptionManagerProxy(typeof(SystemCulture));
    }
}
