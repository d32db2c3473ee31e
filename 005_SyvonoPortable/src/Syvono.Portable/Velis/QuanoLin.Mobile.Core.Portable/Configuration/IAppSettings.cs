/*
 * Declares the application's static settings and endpoint builders. Most URL members take the
 * current option flags, so the address they return may vary with those flags. Other members expose
 * timing, feature switches, brand, supported water heater types and night detection.
 */
using QuanoLin.Mobile.Entities;
using System;
using System.Collections.Generic;
using UtilsLite;

namespace QuanoLin.Mobile.Core.Configuration
{
  public interface IAppSettings
  {
    string ServerUrl(IAppOptions options);

    TimeSpan AutoReconnectDelay { get; }

    bool SecureLogin { get; }

    /// <summary>
    /// Nullable: null means the setting is not given either way.
    /// </summary>
    Nullable<bool> UseDevelopmentApns { get; }

    bool ConsumptionsAsCurrencyEnabled { get; }

		string ServiceName { get; }

    string UserRegistrationUrl(IAppOptions options);
    /// <summary>
    /// The GDPR acceptance argument defaults to false when omitted.
    /// </summary>
    string ManageAccountUrl(IAppOptions options, bool acceptGdprTermsAndConds = false);
    string PasswordRecoveryUrl(IAppOptions options);

        string AppId { get; }

    /// <summary>
    /// A list of time-of-day ranges. IsNight receives a clock and a plant, so its answer can depend
    /// on both.
    /// </summary>
    IList<Range<TimeSpan>> NightRanges { get; }

    string WiFiConfigReadUrl(IAppOptions options);
    string WiFiConfigWriteUrl(IAppOptions options);
    /// <summary>
    /// Terms and privacy URLs also take a country code alongside the options.
    /// </summary>
    string TermsAndConditionsUrl(IAppOptions options, string countryCode);
    string PrivacyPolicyUrl(IAppOptions options, string countryCode);

    bool IsNight(IClock clock, Plant plant);

    int MaxActiveTimeProgSlices { get; }

    IEnumerable<eWheType> SupportedWheTypes { get; }

		eBrand Brand { get; }
	}
}
