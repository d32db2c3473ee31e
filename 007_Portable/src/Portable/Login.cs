/*
 * Stored user login with profile, tokens and push-notification data, keyed by its encrypted user
 * name.
 */
using System;
using UtilsLite;
using UtilsLite.Extensions;
using UtilsLite.Patterns;
using QuanoLin.Mobile.Entities.Cryptography;

namespace QuanoLin.Mobile.Entities
{
    public class Login : IEntity, ICloneable
    {
        public void Validate()
        {
        }

        /// <summary>
        /// The key is recomputed on each access as the Base64 of the UserName encrypted through the
        /// shared CryptoProvider, so a provider must be injected before any repository reads it. A
        /// null UserName is encrypted as empty.
        /// </summary>
        object IEntity.PrimaryKey => CryptoProvider._.EncryptText(UserName);

        public string UserName { get; set; }

        public string Password { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string CountryCode { get; set; }

        public GmapsCountryBounds CountryBounds { get; set; }

        public bool AcceptTermsAndCondsOfGdpr { get; set; }

        public DateTime LastUpdate { get; set; }

        public DateTime? RegisteredForPushNotificationsOn { get; set; }

        public string AuthToken { get; set; }

        public DateTime? AuthTokenObtainedOn { get; set; }

        public string PushNotificationsToken { get; set; }

        /// <summary>
        /// True only when neither Password nor UserName is null or blank after trimming.
        /// </summary>
        public bool RememberMe() =>
            Password.IsNullOrBlank(trim: true).Not() && UserName.IsNullOrBlank(trim: true).Not();

        /// <summary>
        /// Null parts become empty, so FirstName "Ann" with a null LastName gives "Ann ".
        /// </summary>
        public string UserDisplayName() => FirstName + " " + LastName;

        /// <summary>
        /// Copies all twelve properties; CountryBounds is assigned as is, not cloned.
        /// </summary>
        public object Clone() => new Login
        {
            AuthToken = AuthToken,
            AuthTokenObtainedOn = AuthTokenObtainedOn,
            AcceptTermsAndCondsOfGdpr = AcceptTermsAndCondsOfGdpr,
            CountryBounds = CountryBounds,
            CountryCode = CountryCode,
            FirstName = FirstName,
            LastName = LastName,
            LastUpdate = LastUpdate,
            Password = Password,
            PushNotificationsToken = PushNotificationsToken,
            RegisteredForPushNotificationsOn = RegisteredForPushNotificationsOn,
            UserName = UserName,
        };

        public static readonly LazyInjectable<ICryptoProvider> CryptoProvider = new LazyInjectable<ICryptoProvider>();
    }
}
