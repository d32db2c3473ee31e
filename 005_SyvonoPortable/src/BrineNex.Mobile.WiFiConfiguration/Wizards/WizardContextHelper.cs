/*
 * Each value is stored in the WizardContext under the name of its accessor, taken with nameof, so
 * the setter and getter of a pair always share one key. Getters go through _Get, which falls back
 * to a default when the key holds no value of the requested type. Permission and geolocation
 * values are stored as Func<bool> and called on every read, so they report the state when asked,
 * not when they were set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BrineNex.Common.Communications.Models;
using UtilsLite.Wizards;

namespace BrineNex.Mobile.WiFiConfiguration.Wizards
{
    /// <summary>
    /// The typed values of the context of the WiFi configuration wizard: each one set with (context, value)
    /// before the context is frozen, read with (context).
    /// </summary>
    public static class WizardContextHelper
    {
        /// <summary>
        /// Android 6.0 is API level 23, the threshold used by IsAndroidMarshmallowOrAbove.
        /// </summary>
        private const int k_androidMarshmallowApiLevel = 23;

        #region Platform

        public static void IsGoogleApiPresent(WizardContext context, bool value) { context[nameof(IsGoogleApiPresent)] = value; }
        /// <summary>
        /// Reads as false when unset.
        /// </summary>
        public static bool IsGoogleApiPresent(WizardContext context) { return _Get(context, nameof(IsGoogleApiPresent), false); }

        public static void MobileOperatingSystem(WizardContext context, eMobileOperatingSystemDTO value) { context[nameof(MobileOperatingSystem)] = value; }
        /// <summary>
        /// Reads as Android when unset, so IsAndroidMarshmallowOrAbove then depends only on the API
        /// level.
        /// </summary>
        public static eMobileOperatingSystemDTO MobileOperatingSystem(WizardContext context) { return _Get(context, nameof(MobileOperatingSystem), eMobileOperatingSystemDTO.Android); }

        public static void AndroidApiLevel(WizardContext context, int value) { context[nameof(AndroidApiLevel)] = value; }
        /// <summary>
        /// Reads as 0 when unset, which is below 23, so an unset level never counts as Marshmallow
        /// or above.
        /// </summary>
        public static int AndroidApiLevel(WizardContext context) { return _Get(context, nameof(AndroidApiLevel), 0); }

        public static bool IsAndroidMarshmallowOrAbove(WizardContext context)
        {
            // Example: Android with level 23 gives true, Android with level 22 gives false, and
            // any other system gives false whatever its level.
            return MobileOperatingSystem(context) == eMobileOperatingSystemDTO.Android
                && AndroidApiLevel(context) >= k_androidMarshmallowApiLevel;
        }

        public static void IsGeolocationActive(WizardContext context, Func<bool> value) { context[nameof(IsGeolocationActive)] = value; }
        /// <summary>
        /// When unset, the default function returns true, so geolocation counts as active; a stored
        /// function runs again on every read.
        /// </summary>
        public static bool IsGeolocationActive(WizardContext context) { return _Get<Func<bool>>(context, nameof(IsGeolocationActive), () => true)(); }

        public static void AccessFineLocationPermissionsGranted(WizardContext context, Func<bool> value) { context[nameof(AccessFineLocationPermissionsGranted)] = value; }
        public static bool AccessFineLocationPermissionsGranted(WizardContext context) { return _Get<Func<bool>>(context, nameof(AccessFineLocationPermissionsGranted), () => true)(); }

        /// <summary>Set only where the platform asks for them (Android 6 and above); granted when not set.</summary>
        public static void WiFiScanPermissionsGranted(WizardContext context, Func<bool> value) { context[nameof(WiFiScanPermissionsGranted)] = value; }
        /// <summary>
        /// WiFiConfigWizard._CreateStartStep reads this to choose between asking for the
        /// permissions first and starting the search.
        /// </summary>
        public static bool WiFiScanPermissionsGranted(WizardContext context) { return _Get<Func<bool>>(context, nameof(WiFiScanPermissionsGranted), () => true)(); }

        #endregion

        #region Gateway and cloud

        public static void RemoteGwThermoAccessPointSsid(WizardContext context, string value) { context[nameof(RemoteGwThermoAccessPointSsid)] = value; }
        /// <summary>
        /// Reads as null when unset; a value of any other type under this key also reads as null.
        /// </summary>
        public static string RemoteGwThermoAccessPointSsid(WizardContext context) { return _Get<string>(context, nameof(RemoteGwThermoAccessPointSsid), null); }

        public static void WiFiConfigReadUrl(WizardContext context, string value) { context[nameof(WiFiConfigReadUrl)] = value; }
        public static string WiFiConfigReadUrl(WizardContext context) { return _Get<string>(context, nameof(WiFiConfigReadUrl), null); }

        public static void WiFiConfigWriteUrl(WizardContext context, string value) { context[nameof(WiFiConfigWriteUrl)] = value; }
        public static string WiFiConfigWriteUrl(WizardContext context) { return _Get<string>(context, nameof(WiFiConfigWriteUrl), null); }

        public static void AppId(WizardContext context, string value) { context[nameof(AppId)] = value; }
        public static string AppId(WizardContext context) { return _Get<string>(context, nameof(AppId), null); }

        #endregion

        #region User

        /// <summary>Null when nobody is signed in (the gateway is configured but not registered).</summary>
        public static void UserName(WizardContext context, string value) { context[nameof(UserName)] = value; }
        /// <summary>
        /// A null here makes StepAfterWiFiConfig defer the registration and turns off
        /// SkipWiFiConfig in the search and connect steps.
        /// </summary>
        public static string UserName(WizardContext context) { return _Get<string>(context, nameof(UserName), null); }

        public static void UserDisplayName(WizardContext context, string value) { context[nameof(UserDisplayName)] = value; }
        public static string UserDisplayName(WizardContext context) { return _Get<string>(context, nameof(UserDisplayName), null); }

        public static void CountryCode(WizardContext context, string value) { context[nameof(CountryCode)] = value; }
        public static string CountryCode(WizardContext context) { return _Get<string>(context, nameof(CountryCode), null); }

        /// <summary>The serials of the gateways the user already has.</summary>
        public static void MySerials(WizardContext context, IEnumerable<string> value) { context[nameof(MySerials)] = value?.ToList(); }
        /// <summary>
        /// The setter stores a new list built with ToList, so later changes to the caller's
        /// sequence do not show here. The getter never returns null: when the value is unset or
        /// null it returns a new empty list that is not stored, so items added to that list are
        /// lost.
        /// </summary>
        public static IList<string> MySerials(WizardContext context) { return _Get<IList<string>>(context, nameof(MySerials), null) ?? new List<string>(); }

        public static void MapCountryBounds(WizardContext context, MapCameraBounds value) { context[nameof(MapCountryBounds)] = value; }
        /// <summary>
        /// Null when unset; readers must handle a missing map area and marker.
        /// </summary>
        public static MapCameraBounds MapCountryBounds(WizardContext context) { return _Get<MapCameraBounds>(context, nameof(MapCountryBounds), null); }

        public static void MapCountryMarker(WizardContext context, MapCircle value) { context[nameof(MapCountryMarker)] = value; }
        public static MapCircle MapCountryMarker(WizardContext context) { return _Get<MapCircle>(context, nameof(MapCountryMarker), null); }

        #endregion

        /// <summary>
        /// The is-check is false for null, so a key stored as null also yields the default; a value
        /// of another type does too, for example an int stored under a key read as bool.
        /// </summary>
        private static T _Get<T>(WizardContext context, string key, T defaultValue)
        {
            var value = context[key];
            return value is T ? (T)value : defaultValue;
        }
    }
}
