/*
 * Keeps a per-app account in secure storage holding a generated crypto password and, off Android,
 * a device UUID, and can move accounts over from the older account store. The first call to either
 * getter reads or creates the account, saves it, and caches it for later calls. That cache is
 * shared under one lock, and migration or ClearCache empties it so the next read goes back to
 * storage.
 */
using QuanoLin.Mobile.Entities.Cryptography;
using System;
using System.Collections.Generic;
using System.Linq;
using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Extensions;
using UtilsLite.Threading;
using Xamarin.Auth;

namespace QuanoLin.Mobile.Bridge.Cryptography {
    // refer to NuGet Xamarin.Auth
    // do NOT refer to Xamarin.Essentials

    /// <remarks>Follow the IoC pattern</remarks>
    public class SecureStore : DiagnosableObject, ISecureStore {
        /// <summary>
        /// appId is the service key for every storage lookup and must be non-empty; isAndroid
        /// decides whether a device UUID is kept at all.
        /// </summary>
        public SecureStore(string appId, bool isAndroid = false) {
            Check.That<PreCondition>().WithId("170130130005").IsNotNullOrEmpty(appId);

            m_appId = appId;
            m_isAndroid = isAndroid;
        }

        private Account _GetAccount() {
            // note: that's a basic double-checked lock around the cached account

            if (m_cache != null)
                return m_cache;

            lock (m_locker) {
                // check cache again inside the lock
                if (m_cache != null)
                    return m_cache;

                // find account
                Account account = SecureStorageAccountStore.Create().FindAccountsForService(m_appId).FirstOrDefault(x => x.Username == "_");

                // create account if it's not there
                if (account == null || !account.Properties.ContainsKey(k_cryptoPassword)) {
                    // All values live in one account under the fixed username "_", so a stored
                    // account without the password is replaced outright.
                    account = new Account { Username = "_" };
                    account.Properties.Add(k_cryptoPassword, Guid.NewGuid().ToString());
                    if (!m_isAndroid) {
                        // The UUID is "my" plus a GUID with its dashes removed, so it is 34
                        // characters: 2 for the prefix and 32 hex digits.
                        string uuid = "my" + Guid.NewGuid().ToString().Replace("-", string.Empty);
                        account.Properties.Add(k_deviceUuid, uuid);
                    }
                    SecureStorageAccountStore.Create().Save(account, m_appId);
                }

                // If iOS, regenerate the device uuid when it's missing or not in the expected format
                if (!m_isAndroid && !account.Properties.GetValueOrDefault(k_deviceUuid).EmptyIfNull().StartsWith("my")) {
                    string uuid = "my" + Guid.NewGuid().ToString().Replace("-", string.Empty);
                    account.Properties[k_deviceUuid] = uuid;
                    SecureStorageAccountStore.Create().Save(account, m_appId);
                }

                // fill cache and return account
                m_cache = account;
                return account;
            }
        }

        /// <summary>
        /// The first call may create and save the account, so the password stays stable across
        /// launches.
        /// </summary>
        public string CryptoPassword() => _GetAccount().Properties[k_cryptoPassword];

        public string DeviceUuid() {
            // On Android the account never holds a UUID.
            if (m_isAndroid)
                throw new PlatformNotSupportedException("Android doesn't support this method, use IMobileDeviceInfo.MobileDeviceId instead");
            else
                return _GetAccount().Properties[k_deviceUuid];
        }

        private IEnumerable<Account> _TryGetAccountsThroughLegacyWay () {
            // Failures are handed to ExceptionManager and an empty list is returned, so migration
            // gets nothing rather than an exception.
            try {
                return AccountStore.Create().FindAccountsForService(m_appId);
            } catch (Exception ex) {
                ExceptionManager.Manage(ex);
                return new List<Account>();
            }
        }

        public void MigrateIfNeeded () {
            Func<IEnumerable<Account>> legacyAccountsCallback = () => {
                // Emptying the cache before reading legacy accounts makes the next getter call
                // re-read storage and see the migrated data.
                ClearCache();
                return _TryGetAccountsThroughLegacyWay();
            };

            SecureStorageAccountStore.Create().MigrateAllAccounts(m_appId, legacyAccountsCallback);
        }

        /// <summary>
        /// Resets the migration flag.
        /// </summary>
        public void ResetMigrationFlag() => SecureStorageAccountStore.Create().ResetMigrationFlag(m_appId);

        /// <summary>
        /// Clears the cache.
        /// </summary>
        public void ClearCache () {
            // Taken under the same lock as the fill, so a clear cannot be lost inside a running
            // lookup.
            lock (m_locker)
                m_cache = null;
        }

        #region Attributes

        private const string k_cryptoPassword = "CryptoPassword";
        private const string k_deviceUuid = "DeviceUuid";

        private readonly string m_appId;
        private readonly bool m_isAndroid;

        /// <summary>
        /// Volatile so the check outside the lock sees the reference published by another thread.
        /// </summary>
        private volatile Account m_cache;
        private readonly object m_locker = new object();

        #endregion Attributes
    }
}
