/*
 * Signs users in and out against the account service and keeps the local login record and the
 * shared AppState token in step. SignIn first tries to reuse a remembered token stored less than
 * 35 hours ago, and otherwise runs _SignIn through RetryHelper. _SignIn calls the proxy, replaces
 * the stored login with the new one, publishes the token to AppState and enrolls for cloud
 * notifications. TryRenewAsync repeats the proxy login with the stored password. SignOut clears
 * the stored login, AppState and the session timestamp that NotifyNewMobileAppUserSessionIfNeeded
 * uses to send at most one session report per 30 minutes.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using BrineNex.Common.Communications.Models;
using QuanoLin.Mobile.Communications;
using QuanoLin.Mobile.Communications.Proxies;
using QuanoLin.Mobile.Core.CloudMessages;
using QuanoLin.Mobile.Core.Configuration;
using QuanoLin.Mobile.Core.Infrastructure;
using QuanoLin.Mobile.Entities;
using QuanoLin.Mobile.Entities.Repos;
using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Extensions;
using UtilsLite.Patterns;
using EntitiesLogin = QuanoLin.Mobile.Entities.Login;
using CommunicationsAuthToken = QuanoLin.Mobile.Communications.AuthToken;

namespace QuanoLin.Mobile.Core.Services
{
	public class AuthService : DiagnosableObject, IAuthService, IAuthTokenRenewalService
	{
		/// <summary>
		/// Each dependency is read through its `_` member at the point of use, not at construction.
		/// </summary>
		public readonly Injectable<IClock> Clock = new Injectable<IClock>();
		public readonly Injectable<IAccountProxy> AccountProxy = new Injectable<IAccountProxy>();
		public readonly Injectable<IAppSettings> AppSettings = new Injectable<IAppSettings>();
		public readonly Injectable<AppState> AppState = new Injectable<AppState>();
		public readonly Injectable<IDatabase> Database = new Injectable<IDatabase>();
		public readonly Injectable<IMobileAppProxy> MobileAppProxy = new Injectable<IMobileAppProxy>();
		public readonly Injectable<IDemoEnvironment> DemoEnvironment = new Injectable<IDemoEnvironment>();
		public readonly Injectable<ICloudNotificationEnrollerFactory> CloudNotificationEnrollerFactory = new Injectable<ICloudNotificationEnrollerFactory>();
		public readonly Injectable<IAppEnvironment> AppEnvironment = new Injectable<IAppEnvironment>();
        public readonly Injectable<ICoreObjMapper> CoreObjMapper = new Injectable<ICoreObjMapper>();
        public readonly Injectable<IAppInfo> AppInfo = new Injectable<IAppInfo>();
        public readonly Injectable<IMobileDeviceInfo> MobileDeviceInfo = new Injectable<IMobileDeviceInfo>();

        /// <summary>
        /// Returns None unless the login exists, has remember-me set and has a non-blank user name,
        /// so callers can rely on a defined token carrying a trimmed user name.
        /// </summary>
        public Option<CommunicationsAuthToken> CreateAuthToken(EntitiesLogin login)
		{
			if (login == null)
			{
				return Option<CommunicationsAuthToken>.None;
			}

			if (!login.RememberMe())
			{
				return Option<CommunicationsAuthToken>.None;
			}

			if (login.UserName.IsNullOrBlank())
			{
				return Option<CommunicationsAuthToken>.None;
			}

			string usr = login.UserName.Trim();
			return Option<CommunicationsAuthToken>.Some(new CommunicationsAuthToken(login.AuthToken, usr));
		}

		public async Task<IResultInfo<CommunicationsAuthToken>> SignIn(string usr, string pwd, CancellationToken cancellationToken)
		{
			Check.That<PreCondition>()
				.WithId("710201000737").IsNotNullOrEmpty(usr, trim: true)
				.WithId("710201000738").IsNotNullOrEmpty(pwd, trim: true);

			var login = this.Database._.Logins.TryGet(usr);

			if (login != null && login.AuthTokenObtainedOn.HasValue && login.RememberMe())
			{
				// Example: a token obtained at 10:00 UTC is reused at 20:00 the next day (34
				// hours) but not at 21:01 (35 hours 1 minute), which falls through to a network
				// sign-in.
				if (this.Clock._.UtcNow.Subtract(login.AuthTokenObtainedOn.Value) < TimeSpan.FromHours(35))
				{
					var authToken = this.CreateAuthToken(login);
					if (authToken.IsDefined)
					{
						this.AppState._.AuthToken = authToken.Value;
						return ResultInfo.Success(authToken.Value);
					}
				}
			}
			
			// Each attempt runs _SignIn, which clears AppState.AuthToken first, so a failed
			// attempt never leaves an older token in place.
			var rc = await RetryHelper.RunAndRetry(() => this._SignIn(usr, pwd, cancellationToken), cancellationToken, 6, 500, null, "SignIn");
			
			if (rc.Success)
			{
				return rc;
			}

			// A failure returns only an unauthenticated token; the FailureReason set on rc by
			// _SignIn is not copied into this result.
			return new MutableResultInfo<CommunicationsAuthToken> { Result = CommunicationsAuthToken.None };
		}

		private async Task<IResultInfo<CommunicationsAuthToken>> _SignIn(string usr, string pwd, CancellationToken cancellationToken)
		{
			this.AppState._.AuthToken = CommunicationsAuthToken.None;
			// AppOptions is taken from the raw user name before the call, so the Impersonate flag
			// passed to Login comes from options embedded in usr, while the server sees the name
			// with those options stripped.
			this.AppState._.AppOptions = AppOptions.FromUser(usr);

			var rc = new MutableResultInfo<CommunicationsAuthToken>();
			rc.Result = CommunicationsAuthToken.None;

			var proxyResult = await this.AccountProxy._.Login
			(
				usr: AppOptions.StripOptionsFromUser(usr.Trim()),
				pwd: pwd.Trim(),
				secure: this.AppSettings._.SecureLogin,
				impersonate: this.AppState._.AppOptions.Impersonate,
				cancellationToken: cancellationToken
			);

			if (!proxyResult.Success)
			{
				rc.FailureReason = proxyResult.StatusCode.ToFailureReason();
				return rc;
			}

			// The token keeps the trimmed user name with its options, unlike the stripped name
			// sent to the server.
			var result = new CommunicationsAuthToken(proxyResult.Result.AuthToken, usr.Trim());

			// The previous login is read before RemoveAll so its push notification token and
			// registration date carry over to the new record.
			var oldLogin = this.Database._.Logins.TryGet(usr);

			var modernLogin = new EntitiesLogin()
			{
				UserName = usr,
				Password = pwd,
				FirstName = proxyResult.Result.Account.FirstName,
				LastName = proxyResult.Result.Account.LastName,
				CountryCode = proxyResult.Result.Account.CountryCode,
				CountryBounds = this.CoreObjMapper._.Map(proxyResult.Result.Account.CountryBounds, new GmapsCountryBounds()),
				AuthToken = proxyResult.Result.AuthToken,
				AuthTokenObtainedOn = this.Clock._.UtcNow,
				AcceptTermsAndCondsOfGdpr = proxyResult.Result.Account.AcceptTermsAndCondsOfGdpr,
				PushNotificationsToken = oldLogin?.PushNotificationsToken,
				RegisteredForPushNotificationsOn = oldLogin?.RegisteredForPushNotificationsOn
            };
			if (this.DemoEnvironment._.IsDemoUser(AppOptions.StripOptionsFromUser(usr.Trim())))
			{
				// Do not store password or token for demo user.
				modernLogin.Password = null;
				modernLogin.AuthToken = null;
			    modernLogin.AuthTokenObtainedOn = null;
			}

			// Removing every login first leaves the new login as the only one stored.
			this.Database._.Logins.RemoveAll();
			this.Database._.Logins.AddOrUpdate(modernLogin);

			rc.Success = true;
			rc.Result = result;

			// AppState gets the token only after the database write, so a failure in mapping or
			// storage leaves it unauthenticated.
			this.AppState._.AuthToken = result;

			if (!this.AppState._.DemoMode)
			{
				// Demo sessions skip enrollment. Android awaits Enroll, while other systems start
				// it through EnrollNowait and continue.
				using (PerfEvents.AddScope($"{nameof(BrineNex)}.Mobile.Core.Services.AuthService.SignIn.CloudNotificationEnroller.Enroll"))
				{
					var enroller = this.CloudNotificationEnrollerFactory._.Create();
					if (this.AppEnvironment._.OperatingSystem == eMobileOperatingSystemDTO.ANDROID)
					{
						// 04/12/2018. Preventing potential deadlock on Android.
						await enroller.Enroll();
					}
					else
					{
						CloudNotificationEnrollerHelper.EnrollNowait(enroller);
					}
				}
            }

			// These checks hold on every path that reaches this point, since each earlier failure
			// has already returned.
			Check.That<PostCondition>()
				.WithId("190321085401").IsTrue(rc.Success)
				.WithId("190321085423").IsTrue(rc.Result.Authenticated);

			return rc;
		}

		/// <summary>
		/// The server unregister runs only when asked for, when a push token is stored and when the
		/// current token is authenticated. If it fails, the method returns before anything local is
		/// cleared, so the user stays signed in.
		/// </summary>
		public async Task<IResultInfo<Null>> SignOut(bool unsubscribeFromPushNotifications, CancellationToken cancellationToken)
		{
			var login = this.Database._.Logins.TryGetMostRecent();
			string pushNotificationsToken = login?.PushNotificationsToken;
			if (
				unsubscribeFromPushNotifications
				&& !pushNotificationsToken.IsNullOrBlank()
				&& this.AppState._.AuthToken.Authenticated
				)
			{
				var result = await this.MobileAppProxy._.Unregister(this.AppState._.AuthToken, pushNotificationsToken, cancellationToken);
				if (!result.Success)
				{
					return ResultInfo.Failure("MobileAppProxy.Unregister failed");
				}
			}

			this.Database._.Logins.SignOut();
			this.AppState._.Reset();
			// Resetting the timestamp lets the next session notification be sent without waiting
			// out the 30-minute window.
			this.m_lastUserSessionStartedOn = DateTimeConverter.DefaultReference;

			return ResultInfo.Success();
		}

		/// <summary>
		/// The local GDPR flag is set only after the server accepts, so a failed call leaves the
		/// stored login unchanged.
		/// </summary>
		public async Task<IResultInfo<Null>> AcceptGdprTermsAndConds(CommunicationsAuthToken authToken, CancellationToken cancellationToken)
		{
			// We can assume a valid user is logged in, because the UI only calls this method after
			// offering the user the opportunity to logout.
			Check.That<PreCondition>()
				.WithId("160607132927").IsNotNull(authToken)
				.WithId("160607132932").IsTrue(authToken.Authenticated);

			var proxyResult = await this.AccountProxy._.AcceptGdprTermsAndConds
			(
				authToken: authToken,
				cancellationToken: cancellationToken
			);
			if (!proxyResult.Success)
			{
				return ResultInfo.Failure(proxyResult.StatusCode.ToFailureReason());
			}

			var login = this.Database._.Logins.TryGetMostRecent();

			login.AcceptTermsAndCondsOfGdpr = true;

			this.Database._.Logins.AddOrUpdate(login);

			return ResultInfo.Success();
		}

		/// <summary>
		/// Returns an empty string on every failure path. It uses the stored password and never
		/// impersonates. AuthTokenObtainedOn is left unchanged, so SignIn's 35-hour check still
		/// measures from the last full sign-in.
		/// </summary>
		async Task<string> IAuthTokenRenewalService.TryRenewAsync(string userName, CancellationToken cancellationToken)
		{
			this.Logger.WriteInfo("Renewing AuthToken");

			this.Logger.WriteInfo($"{userName} attempt to renew token");

			var login = this.Database._.Logins.TryGet(userName);
			if (login == null)
			{
				this.Logger.WriteInfo("Unknown user");
				return string.Empty;
			}

			var pwd = login.Password;
			if (login.Password.IsNullOrBlank())
			{
				this.Logger.WriteInfo("Invalid password");
				return string.Empty;
			}

			var usr = AppOptions.StripOptionsFromUser(userName);

			var proxyResult = await this.AccountProxy._.Login
			(
				usr: usr,
				pwd: pwd,
				secure: this.AppSettings._.SecureLogin,
				impersonate: false,
				cancellationToken: cancellationToken
			);

			if (!proxyResult.Success || proxyResult.Result == null)
			{
				this.Logger.WriteInfo("Renewing AuthToken failed");
				return string.Empty;
			}

			var authToken = proxyResult.Result.AuthToken;

			login.AuthToken = authToken;

			// AppState gets the user name as given, options included, matching the form stored by
			// _SignIn.
			this.AppState._.AuthToken = new Communications.AuthToken(authToken, userName);
			this.Database._.Logins.AddOrUpdate(login);

			this.Logger.WriteInfo("Renewing AuthToken succeeded");

			return authToken;
		}

		/// <summary>
		/// Shared between notification calls and SignOut; every read and write in
		/// NotifyNewMobileAppUserSessionIfNeeded happens under m_locker.
		/// </summary>
		private DateTime m_lastUserSessionStartedOn = DateTimeConverter.DefaultReference;
		private readonly object m_locker = new object();

		/// <summary>
		/// Being async void, callers cannot await it or see its failures. Only the proxy call and
		/// the timestamp update are inside the try block that routes exceptions to
		/// ExceptionManager.
		/// </summary>
		public async void NotifyNewMobileAppUserSessionIfNeeded(CancellationToken cancellationToken)
		{
			if (this.AppState._.DemoMode)
			{
				// Don't notify backend (returns 401).
				return;
			}

			var authToken = this.AppState._.AuthToken;
			if (authToken == null || authToken.Authenticated == false)
			{
				// Don't notify backend (returns 401).
				return;
			}

			var now = this.Clock._.UtcNow;
			lock (this.m_locker)
			{
				// Example: after a report at 09:00, a call at 09:20 (20 minutes) returns here,
				// while one at 09:31 goes on to send.
				if (now.Subtract(this.m_lastUserSessionStartedOn).TotalMinutes < 30)
				{
					// Don't notify backend (redundant),
					return;
				}
			}

			var login = this.Database._.Logins.TryGet(authToken.UserName); // Do not hit AppSettings
			if (login == null)
			{
				// No user is signed in (should not happen really).
				return;
			}

			// The offset is for the local zone at this instant, so daylight saving is included:
			// UTC+2 gives 7200 and UTC-5:30 gives -19800 seconds.
			var tzo = TimeZoneInfo.Local.GetUtcOffset(now);
			var newMobileAppUserSessionDTO = new NewMobileAppUserSessionDTO()
			{
				AppId = this.AppInfo._.Id,
				AppVersion = this.AppInfo._.Version,
				MobileOperatingSystem = this.AppEnvironment._.OperatingSystem,
				MobileOperatingSystemVersion = this.MobileDeviceInfo._.OperatingSystemVersion,
				UserCountry = login.CountryCode,
				UserId = AppOptions.StripOptionsFromUser(login.UserName),
				TimeZoneOffsetAsSeconds = (int)tzo.TotalSeconds,
				DeviceUuid = this.MobileDeviceInfo._.MobileDeviceId
			};

			try
			{
				var result = await this.AccountProxy._.NewMobileAppUserSession(
					authToken: authToken,
					session: newMobileAppUserSessionDTO,
					cancellationToken: cancellationToken
				);
				if (!result.Success)
				{
					this.Logger.WriteWarning("NewMobileAppUserSession failed");
					return;
				}

				// The timestamp moves only after the server accepts, so a failed or throwing call
				// lets the next call try again at once.
				lock (this.m_locker)
				{
					this.m_lastUserSessionStartedOn = now;
				}
			}
			catch (Exception ex)
			{
				this.ExceptionManager.Manage(ex);
			}

		}
	}
}
