/*
 * Read-only boolean switches, grouped into backend and device-environment settings.
 * AppSettings.ServerUrl reads UseTestBackend, BypassCdnAtTestBackend and
 * NotCommunicateWithBackendOverSsl from them to choose the scheme and host.
 */
namespace QuanoLin.Mobile.Core
{
    public interface IAppOptions
    {
        #region Backend related

        bool UseTestBackend { get; }


        bool ResetMigrationFlag { get; }

        bool QuickCacheExpiration { get; }

        bool SendErrorReportEnabled { get; }

        bool DebugLoggingEnabled { get; }

        bool StatisticsDisabled { get; }


        /// <summary>
        /// AppSettings.ServerUrl consults this only when UseTestBackend is true, and then it
        /// replaces the whole host rather than the prefix.
        /// </summary>
        bool BypassCdnAtTestBackend { get; }

        bool NotCommunicateWithBackendOverSsl { get; }

        bool NotValidateSslCert { get; }

        
        bool DeveloperMode { get; }

        bool Experimental { get; }

        bool FreshDataOnLogin { get; }




        bool UseDevBackend { get; }

        bool UseDevBackend2 { get; }
        
        #endregion


        #region Device environment related

        bool ForceGooglePlayServicesUnavailable { get; }


        bool Impersonate { get; }

        #endregion
    }
}
