/*
 * Defines the application option flags as a bit set. Each named flag takes its own single bit, so
 * any flags can be combined with bitwise OR and tested independently.
 */
using System;

namespace QuanoLin.Mobile.Core
{
  /// <summary>
  /// [Flags] lets values combine and print as joined names. For example, UseTestBackend |
  /// DebugLoggingEnabled is 0b1_0001 = 17. A new flag needs an unused single bit; a reused bit
  /// would make two flags indistinguishable.
  /// </summary>
  [Flags]
  public enum eAppOptions
  {
    /// <summary>
    /// Zero means no options set. A test such as (options &amp; None) != 0 can never succeed.
    /// </summary>
    None = 0b_0000_0000_0000_0000,
    UseTestBackend = 0b_0000_0000_0000_0001,
    ResetMigrationFlag = 0b_0000_0000_0000_0010,
    QuickCacheExpiration = 0b_0000_0000_0000_0100,
    SendErrorReportEnabled = 0b_0000_0000_0000_1000,
    DebugLoggingEnabled = 0b_0000_0000_0001_0000,
    StatisticsDisabled = 0b_0000_0000_0010_0000,
    BypassCdnAtTestBackend = 0b_0000_0000_0100_0000,
    NotCommunicateWithBackendOverSsl = 0b_0000_0000_1000_0000,
    NotValidateSslCert = 0b_0000_0001_0000_0000,
    DeveloperMode = 0b_0000_0010_0000_0000,
    Experimental = 0b_0000_0100_0000_0000,
    FreshDataOnLogin = 0b_0000_1000_0000_0000,
    ForceGooglePlayServicesUnavailable = 0b_0001_0000_0000_0000,
    Impersonate = 0b_0010_0000_0000_0000,
    UseDevBackend = 0b_0100_0000_0000_0000,
    UseDevBackend2 = 0b_1000_0000_0000_0000,
  }
}
