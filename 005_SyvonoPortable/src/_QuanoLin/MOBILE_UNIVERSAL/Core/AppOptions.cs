/*
 * Turns option markers embedded in a user login string into a set of read-only flags. FromUser
 * reads either a literal "@@", which only turns on the test backend, or an "@digits@" group that
 * it parses as an eAppOptions bit mask, one flag per bit. StripOptionsFromUser removes the same
 * markers so the plain user name can be used elsewhere. Builder is a second way to create an
 * instance and exposes only the SSL validation flag.
 */
using System;
using System.Text.RegularExpressions;
using UtilsLite;
using UtilsLite.Extensions;

namespace QuanoLin.Mobile.Core
{
    public class AppOptions : IAppOptions
    {
        /// <summary>
        /// Shared instance with every flag false; nothing in this class writes to it, because
        /// FromUser and Builder each create their own instance.
        /// </summary>
        public static readonly AppOptions None = new AppOptions();
        private bool m_useTestBackend;
        private bool m_quickCacheExpiration;
        private bool m_sendErrorReportEnabled;
        private bool m_debugLoggingEnabled;
        private bool m_statisticsDisabled;
        private bool m_bypassCdnAtTestBackend;
        private bool m_notCommunicateWithBackendOverSsl;
        private bool m_notValidateSslCert;
        private bool m_developerMode;
        private bool m_experimental;
        private bool m_freshDataOnLogin;
        private bool m_useDevBackend;
        private bool m_useDevBackend2;
        private bool m_impersonate;
        private bool m_forceGooglePlayServicesUnavailable;
        private bool m_resetMigrationFlag;

        // ################ PROPIEDADES PUBLICAS ################ //

        public bool UseTestBackend => m_useTestBackend;
        public bool Impersonate => m_impersonate;
        public bool UseDevBackend => m_useDevBackend;
        public bool UseDevBackend2 => m_useDevBackend2;
        public bool ForceGooglePlayServicesUnavailable => m_forceGooglePlayServicesUnavailable;
        public bool QuickCacheExpiration => m_quickCacheExpiration;
        public bool SendErrorReportEnabled => m_sendErrorReportEnabled;
        public bool DebugLoggingEnabled => m_debugLoggingEnabled;
        public bool StatisticsDisabled => m_statisticsDisabled;
        public bool BypassCdnAtTestBackend => m_bypassCdnAtTestBackend;
        public bool NotCommunicateWithBackendOverSsl => m_notCommunicateWithBackendOverSsl;
        public bool NotValidateSslCert => m_notValidateSslCert;
        public bool DeveloperMode => m_developerMode;
        public bool Experimental => m_experimental;
        public bool FreshDataOnLogin => m_freshDataOnLogin;
        public bool ResetMigrationFlag => m_resetMigrationFlag;

        // ################ METODOS PUBLICOS ################ //

        public static string StripOptionsFromUser(string user)
        {
            // Null, empty or blank input is returned untouched, so a null user stays null instead
            // of reaching Contains.
            if (user.IsNullOrBlank(true))
                return user;
            // Checked before the numeric form, matching the precedence in FromUser; every "@@" is
            // collapsed, e.g. "ana@@site" becomes "ana@site".
            if (user.Contains("@@"))
                return user.Replace("@@", "@");
            // Matches one to six digits between two @ signs, so "@1234567@" with seven digits is
            // left in place; IgnoreCase has no effect on digits.
            var pattern = new Regex("@[\\d]{1,6}@", RegexOptions.IgnoreCase);
            // Every match is replaced by a single @, e.g. "ana@12@site" becomes "ana@site".
            return pattern.Match(user).Success ? pattern.Replace(user, "@") : user;
        }

        public static AppOptions FromUser(string user)
        {
            // All flags start false, and that is also the result for blank input and for input
            // without a marker.
            var appOptions = new AppOptions();
            if (user.IsNullOrBlank(true))
                return appOptions;
            // The "@@" shortcut wins over any numeric marker in the same string and sets only the
            // test backend flag.
            if (user.Contains("@@"))
            {
                appOptions.m_useTestBackend = true;
                return appOptions;
            }
            // Only the first "@digits@" group is read, while StripOptionsFromUser removes all of
            // them.
            var match = new Regex("@[\\d]{1,6}@", RegexOptions.IgnoreCase).Match(user);
            if (match.Success)
            {
                // Removing both @ signs leaves the digit string, e.g. "@12@" gives "12"; if that
                // does not parse, None is used and every flag stays false.
                var options = EnumHelper<eAppOptions>.ParseOrDefault(match.Value.Replace("@", String.Empty), eAppOptions.None);
                appOptions.m_useTestBackend = EnumHelper<eAppOptions>.HasBitSet(options, eAppOptions.UseTestBackend);
                appOptions.m_resetMigrationFlag = EnumHelper<eAppOptions>.HasBitSet(options, eAppOptions.ResetMigrationFlag);
                appOptions.m_quickCacheExpiration = EnumHelper<eAppOptions>.HasBitSet(options, eAppOptions.QuickCacheExpiration);
                appOptions.m_sendErrorReportEnabled = EnumHelper<eAppOptions>.HasBitSet(options, eAppOptions.SendErrorReportEnabled);
                appOptions.m_debugLoggingEnabled = EnumHelper<eAppOptions>.HasBitSet(options, eAppOptions.DebugLoggingEnabled);
                appOptions.m_statisticsDisabled = EnumHelper<eAppOptions>.HasBitSet(options, eAppOptions.StatisticsDisabled);
                appOptions.m_bypassCdnAtTestBackend = EnumHelper<eAppOptions>.HasBitSet(options, eAppOptions.BypassCdnAtTestBackend);
                appOptions.m_notCommunicateWithBackendOverSsl = EnumHelper<eAppOptions>.HasBitSet(options, eAppOptions.NotCommunicateWithBackendOverSsl);
                appOptions.m_notValidateSslCert = EnumHelper<eAppOptions>.HasBitSet(options, eAppOptions.NotValidateSslCert);
                appOptions.m_developerMode = EnumHelper<eAppOptions>.HasBitSet(options, eAppOptions.DeveloperMode);
                appOptions.m_experimental = EnumHelper<eAppOptions>.HasBitSet(options, eAppOptions.Experimental);
                appOptions.m_freshDataOnLogin = EnumHelper<eAppOptions>.HasBitSet(options, eAppOptions.FreshDataOnLogin);
                appOptions.m_impersonate = EnumHelper<eAppOptions>.HasBitSet(options, eAppOptions.Impersonate);
                appOptions.m_useDevBackend = EnumHelper<eAppOptions>.HasBitSet(options, eAppOptions.UseDevBackend);
                appOptions.m_useDevBackend2 = EnumHelper<eAppOptions>.HasBitSet(options, eAppOptions.UseDevBackend2);
                appOptions.m_forceGooglePlayServicesUnavailable = EnumHelper<eAppOptions>.HasBitSet(options, eAppOptions.ForceGooglePlayServicesUnavailable);
                // Either dev backend turns certificate validation off, even when the
                // NotValidateSslCert bit itself was clear.
                if (appOptions.m_useDevBackend || appOptions.m_useDevBackend2)
                    appOptions.m_notValidateSslCert = true;
            }
            return appOptions;
        }

        // ################ BUILDER ################ //

        public class Builder
        {
            /// <summary>
            /// Every setter mutates this one instance, and Build returns that same object, so a
            /// setter called after Build also changes options already handed out until Clear swaps
            /// in a fresh instance.
            /// </summary>
            private AppOptions m_appOptions = new AppOptions();

            public void Clear()
            {
                m_appOptions = new AppOptions();
            }

            public Builder NotValidateSslCert(bool value)
            {
                m_appOptions.m_notValidateSslCert = value;
                return this;
            }

            public AppOptions Build()
            {
                return m_appOptions;
            }
        }
    }
}
