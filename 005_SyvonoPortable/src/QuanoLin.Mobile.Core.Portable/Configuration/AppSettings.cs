/*
 * Central application settings. They build backend and account web addresses, answer whether a
 * plant's local time falls at night and expose fixed tuning values. ServerUrl derives the scheme
 * and host from IAppOptions. Each account and legal-page URL joins that base to an API path and
 * appends a query carrying the system culture and the constructor's app id. AppEnvironment and
 * HttpUtils must be injected before any URL method runs, and AppState must be set before
 * ManageAccountUrl. Several members are virtual, so a subclass can change the host, brand, support
 * flags or device list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Conditionals;
using UtilsLite.Conversion;
using UtilsLite.Extensions;
using UtilsLite.Patterns;
using UtilsLite.Web;
using UtilsLite.IO;

using QuanoLin.Mobile.Core.Infrastructure;
using QuanoLin.Mobile.Communications;
using QuanoLin.Mobile.Communications.Proxies;
using QuanoLin.Mobile.Entities;
using BrineNex.Mobile.WiFiConfiguration;


namespace QuanoLin.Mobile.Core.Configuration
{
    public class AppSettings : IAppSettings
    {
        #region Constructor

        /// <summary>
        /// The app id must be non-empty because every query built here carries it.
        /// </summary>
        public AppSettings(string appId)
        {
            Check.That<PreCondition>()
                 .WithId("151002154112").IsNotNullOrEmpty(appId);

            m_appId = appId;

            // Night crosses midnight and TimeOfDay never passes 24h, so 23:00 to 07:00 is stored
            // as two ranges: 23h to 24h and 0h to 7h.
            m_nightRanges = new List<Range<TimeSpan>>
            {
				new Range<TimeSpan>(TimeSpan.FromHours(23), TimeSpan.FromHours(24)),
				new Range<TimeSpan>(TimeSpan.FromHours(0), TimeSpan.FromHours(7))
			}.AsReadOnly();
		}

        #endregion

        #region Properties

        /// <summary>
        /// ManageAccountUrl reads AuthToken from this, so it must be set before that call.
        /// </summary>
        public ReadOnlyAppState AppState { get; set; }

        #endregion

        #region Dependencies

        /// <summary>
        /// Supplies SystemCulture, which goes into every account and legal-page query.
        /// </summary>
        public readonly Injectable<IAppEnvironment> AppEnvironment = new Injectable<IAppEnvironment>();

        /// <summary>
        /// Backs the query builder created by _QueryString.
        /// </summary>
        public readonly Injectable<IHttpUtils> HttpUtils = new Injectable<IHttpUtils>();

        public readonly Injectable<IWiFiManager> WiFiManager = new Injectable<IWiFiManager>();
        #endregion

        #region Operations

        /// <summary>
        /// Each URL gets a new builder, so parameters added for one address never carry into
        /// another.
        /// </summary>
        QueryStringBuilderEx _QueryString()
        {
            return new QueryStringBuilderEx(HttpUtils._);
        }
        #endregion


        #region IAppSettings implementation

        public virtual string ServerUrl(IAppOptions appOptions)
        {
            appOptions = appOptions ?? AppOptions.None;


            string url = null;

            url = "www.heater-net.example";


            if (appOptions.UseTestBackend)
            {
                url = url.Replace("www.", "test.");


                if (appOptions.BypassCdnAtTestBackend)
                    url = "www.heater-cloud.example";
            }

            url = (appOptions.NotCommunicateWithBackendOverSsl ? "http" : "https") + "://" + url;


            return url;
        }


        /// <summary>
        /// ServiceName picks its label from this, so overriding Brand also changes ServiceName.
        /// </summary>
        public virtual eBrand Brand
        {
            get { return eBrand.Syvono; }
        }

        /// <summary>
        /// The country code must be non-blank and exactly two characters after trimming. It goes
        /// into the path trimmed and upper-cased, so " it " becomes "IT". The culture and app id
        /// query is appended after the path is combined with ServerUrl.
        /// </summary>
        public string TermsAndConditionsUrl(IAppOptions options, string countryCode)
        {
			Check.That<PreCondition>()
				 .WithId("160920112227").IsNotNull(options)
				 .WithId("160920112239").IsTrue(!StringEx.IsNullOrBlank(countryCode) && countryCode.Trim().Length == 2);


            QueryStringBuilder query = 
                _QueryString()
                .Culture(AppEnvironment._.SystemCulture)
                .AppId(m_appId);


            string api = StringEx.FormatMe("GwRegistration/GetTermsAndConditions/{0}", countryCode.Trim().ToUpper());

            string result = WebPath.Combine(ServerUrl(options), api) + query;


            return result;
        }

        /// <summary>
        /// Same checks and construction as TermsAndConditionsUrl; only the API path differs.
        /// </summary>
        public string PrivacyPolicyUrl(IAppOptions options, string countryCode)
        {
            Check.That<PreCondition>()
                 .WithId("160920112332").IsNotNull(options)
                 .WithId("160920112335").IsTrue(!StringEx.IsNullOrBlank(countryCode) && countryCode.Trim().Length == 2);


            QueryStringBuilder query = 
                _QueryString()
                .Culture(AppEnvironment._.SystemCulture)
                .AppId(m_appId);


            string api = StringEx.FormatMe("GwRegistration/GetPrivacyPolicy/{0}", countryCode.Trim().ToUpper());

            string result = WebPath.Combine(ServerUrl(options), api) + query;


            return result;
        }

        /// <summary>
        /// No precondition on options here: a null value is accepted because ServerUrl falls back
        /// to AppOptions.None.
        /// </summary>
        public string UserRegistrationUrl(IAppOptions options)
        {
            QueryStringBuilder query =
                _QueryString()
                .Culture(AppEnvironment._.SystemCulture)
                .AppId(m_appId);


            string result = WebPath.Combine(ServerUrl(options), "Account/Register") + query;


            return result;
        }

        /// <summary>
        /// Besides culture and app id, the query carries the GDPR acceptance flag and the current
        /// auth token. A null AppState makes this throw.
        /// </summary>
        public string ManageAccountUrl(IAppOptions options, bool acceptGdprTermsAndConds = false)
        {
            QueryStringBuilder query = 
                _QueryString()
                .Culture(AppEnvironment._.SystemCulture)
                .AcceptGdprTermsAndConds(acceptGdprTermsAndConds)
                .AuthToken((string)AppState.AuthToken)
                .AppId(m_appId);


            string result = WebPath.Combine(ServerUrl(options), "Account/Manage") + query;


            return result;
        }

        /// <summary>
        /// Built like UserRegistrationUrl; null options are likewise accepted.
        /// </summary>
        public string PasswordRecoveryUrl(IAppOptions options)
        {
            QueryStringBuilder query = 
                _QueryString()
                .Culture(AppEnvironment._.SystemCulture)
                .AppId(m_appId);


            string result = WebPath.Combine(ServerUrl(options), "Account/PasswordRecovery") + query;


            return result;
        }

        /// <summary>
        /// Returns the same read-only list made in the constructor on every access.
        /// </summary>
        public IList<Range<TimeSpan>> NightRanges 
        {
            get { return m_nightRanges; }
        }




        /// <summary>
        /// Ignores the options and returns a fixed plain-HTTP address. It is virtual so a subclass
        /// can point elsewhere.
        /// </summary>
        public virtual string WiFiConfigReadUrl(IAppOptions options)
        {
            return "http://captiveportal.net/apconfig.xml";
        }


        /// <summary>
        /// Fixed plain-HTTP address that ignores the options, like the read URL.
        /// </summary>
        public virtual string WiFiConfigWriteUrl(IAppOptions options)
        {
            return "http://captiveportal.net/firstset.cgi";
        }


        /// <summary>
        /// Uses the plant's local time, not the device's, and tests only its time of day against
        /// each night range. For example, 23:30 falls in the first range and 06:00 in the second,
        /// while 12:00 matches neither and returns false.
        /// </summary>
        public bool IsNight(IClock clock, Plant plant)
        {
            Check.That<PreCondition>()
                 .WithId("150902142958").IsNotNull(clock)
                 .WithId("150902140018").IsNotNull(plant);


            var nowLocal = plant.LocalTime(clock);


            var result = NightRanges.Any(x => x.Contains(nowLocal.TimeOfDay));
            

            return result;
        }

        #endregion
        #region Data Memebers

        readonly string m_appId;
        readonly IList<Range<TimeSpan>> m_nightRanges;
        #endregion


        #region IAppSettings implementation

        public string AppId
        {
            get { return m_appId; }
        }

        /// <summary>
        /// Fixed 200 ms delay.
        /// </summary>
        public TimeSpan AutoReconnectDelay
        {
            get { return TimeSpan.FromMilliseconds(200); }
        }

        public virtual bool SecureLogin
        {
            get { return true; }
        }


        /// <summary>
        /// Reads Debug from a new Flags instance on each access.
        /// </summary>
        public virtual bool? UseDevelopmentApns
        {
            get
            {
                return new Flags().Debug;
            }
        }

        /// <summary>
        /// Determines if it is acceptable to show consumption evaluations in cost mode
        /// </summary>
        public virtual bool ConsumptionsAsCurrencyEnabled
        {
            get { return false; }
        }
        public string ServiceName
        {
            // Derived from Brand, so it follows any override of Brand.
            get { return Brand == eBrand.Melsavik ? "Melsavik Net" : "Aqua Syvono Net"; }
        }

        /// <summary>
        /// Fixed cap of 4.
        /// </summary>
        public int MaxActiveTimeProgSlices { get { return 4; } }

        #endregion


        #region 'Preliminary' constant data model parameters as seen from the viewpoint of default device plant and user

        /// <summary>
        /// The iterator yields six types in a fixed order and restarts on each enumeration, so
        /// callers get no cached list.
        /// </summary>
        public virtual IEnumerable<eWheType> SupportedWheTypes
        {
            get
            {
                yield return eWheType.ThermoCachedWhe;
                yield return eWheType.ThermocouplePilotWhe;
                yield return eWheType.PilotA07;
                yield return eWheType.Pilot30Wde;
                yield return eWheType.Pilot30Share;
                yield return eWheType.ModulatingWhe;
            }
        }

        #endregion
    }
}
