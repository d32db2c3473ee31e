/*
 * Keeps a list of Xamarin.Auth accounts for each service identifier in Xamarin.Essentials
 * SecureStorage, as one JSON array of SecureStoreAccount stored under the service identifier as
 * key. Each public method starts a worker session, runs the matching private async method in it
 * and waits for completion, so callers block until the storage work ends. Saving reads the current
 * list, replaces any entry with the same user name and writes the whole list back. A second key,
 * built from the service identifier, holds a "1" or "0" flag telling whether accounts from the
 * previous store have already been copied in.
 */
using QuanoLin.Mobile.Entities.Cryptography;
using JsonGen;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Extensions;
using UtilsLite.Threading;
using Xamarin.Essentials;

namespace QuanoLin.Mobile.Bridge.Cryptography {
    /// <summary>Store account securely.</summary>
    /// <remarks>Replacement of Xamarin.Auth.AccountStore backed by SecureStorage.</remarks>
    /// <example>
    /// var secureStorage = SecureStorageAccountStore.Create();
    /// secureStorage.Save (account, appId);
    /// var accounts = secureStorage.FindAccountsForService(appId);
    /// </example>
    public class SecureStorageAccountStore : DiagnosableObject {
        /// <summary>
        /// Format for the migration flag key: the service identifier fills {0}, so each service has
        /// its own flag beside its account list.
        /// </summary>
        private const string k_serviceKey = "{0}_XamarinAuthAccountStoreMigrated";

        public static SecureStorageAccountStore Create() {
            return new SecureStorageAccountStore();
        }

        /// <summary>
        /// Writing "0" rather than deleting still differs from the "1" that
        /// _MigrateAllAccountsAsync checks, so the next migration call runs again.
        /// </summary>
        private async Task _ResetMigrationFlagAsync(string serviceId) {
            await SecureStorage.SetAsync(k_serviceKey.FormatMe(serviceId), "0");
            Logger.WriteDebug("reset of migration to SecureStorage");
        }

        private async Task _SaveAsync(Xamarin.Auth.Account account, string serviceId) {
            // The store keeps one value per service, not one per account, so saving has to read,
            // change and rewrite the whole list.
            var accounts = await _FindAccountsForServiceAsync(serviceId);
            // At most one entry per user name remains; saving an existing user replaces it and
            // moves it to the end of the list.
            accounts.RemoveAll(a => a.Username == account.Username);
            accounts.Add(account);
            var value = _JsonSerializeAccounts(accounts);
            await SecureStorage.SetAsync(serviceId, value);
        }

        /// <summary>
        /// Returns an empty list, never null, both for a missing or blank value and for any
        /// exception, which goes to ExceptionManager instead of being thrown; _SaveAsync therefore
        /// treats a failed read like an empty store and writes back only the new account.
        /// </summary>
        private async Task<List<Xamarin.Auth.Account>>
        _FindAccountsForServiceAsync(string serviceId) {
            try {
                string json;
                using (PerfEvents.AddScope("___SecureStorage.GetAsync"))
                    json = await SecureStorage.GetAsync(serviceId);

                if (json.IsNullOrBlank())
                    return new List<Xamarin.Auth.Account>();

                using (PerfEvents.AddScope("___SecureStorage.JsonDeserialize")) {
#pragma warning disable RECS0003 // Symbol is hidden by another.
                    // Each stored entry becomes an Account built from its user name and its
                    // property map.
                    return _JsonDeserialize<List<SecureStoreAccount>>(json)
                        .Select(x => new Xamarin.Auth.Account(x.UserName, x.PropertyMap())).ToList();
#pragma warning restore RECS0003
                }
            } catch (Exception ex) {
                ExceptionManager.Manage(ex);
            }
            return new List<Xamarin.Auth.Account>();
        }

        private async Task _MigrateAllAccountsAsync(string serviceId, Func<IEnumerable<Xamarin.Auth.Account>> accountStoreAccounts)
        {
            // Any value other than "1", including a missing key or the "0" left by a reset, lets
            // the migration run.
            if (await SecureStorage.GetAsync(k_serviceKey.FormatMe(serviceId)) == "1") {
                Logger.WriteDebug("Already migrated");
                return;
            }

            // The callback runs only after the flag check, so the previous store is not read once
            // migration is marked done.
            IEnumerable<Xamarin.Auth.Account> accounts = accountStoreAccounts();

            // Accounts are copied only when at least one has the user name "_"; an empty sequence
            // makes All true, so only the flag is set. A copy overwrites the service value with
            // the previous accounts instead of merging them with ones already saved.
            if (accounts.All(x => x.Username != "_"))
                Logger.WriteDebug("Nothing to migrate");
            else {
                Logger.WriteDebug ($"Migration perform on {accounts.Count()} accounts");
                var value = _JsonSerializeAccounts(accounts);
                await SecureStorage.SetAsync(serviceId, value);
            }

            // The flag is set in both branches, so later calls return early even when nothing was
            // copied.
            await SecureStorage.SetAsync(k_serviceKey.FormatMe(serviceId), "1");
            Logger.WriteDebug("Migration to SecureStorage as been performed");
        }

        /// <summary>The accounts in the form the store keeps them (<see cref="SecureStoreAccount"/>).</summary>
        private static string _JsonSerializeAccounts(IEnumerable<Xamarin.Auth.Account> accounts) {
            // Produces an array of SecureStoreAccount, the same shape _FindAccountsForServiceAsync
            // reads back as List<SecureStoreAccount>.
            return _JsonSerialize(accounts.Select(x => new SecureStoreAccount {
                UserName = x.Username,
                Properties = SecureStoreAccount.Props.FromDictionary(x.Properties),
            }).ToArray());
        }

        private static string _JsonSerialize(object obj) {
            if (obj == null)
                return null;

            // A null object gives null; otherwise the registered serializer is used when it
            // supports the runtime type, with Newtonsoft.Json as fallback.
            var ser = JsonSerializerRegistry.Serializer;
            if (ser.CanSerialize(obj.GetType()))
                return ser.Serialize(obj);

            return JsonConvert.SerializeObject(obj);
        }

        private static T _JsonDeserialize<T>(string json) {
            // Reading makes the same choice: the registered parser if it handles T, else
            // Newtonsoft.Json.
            var parser = JsonParserRegistry.Parser;
            if (parser.CanParse<T>())
                return parser.Parse<T>(json);

            return JsonConvert.DeserializeObject<T>(json);
        }

        /// <summary>
        /// Resets the migration flag.
        /// </summary>
        /// <param name="serviceId">The service identifier.</param>
        public void ResetMigrationFlag(string serviceId) {
            // Waiting on the session turns the async reset into a blocking call that returns only
            // after the flag is written.
            var session = WorkerPool.Default.BeginSession(false);
            WorkerSessionHelper.Run(session, () => _ResetMigrationFlagAsync(serviceId), false);
            session.WaitForCompletion();
        }

        /// <summary>
        /// Saves the specified account in the store.
        /// </summary>
        /// <param name="account">The account.</param>
        /// <param name="serviceId">The service identifier.</param>
        public void Save (Xamarin.Auth.Account account, string serviceId) {
            var session = WorkerPool.Default.BeginSession(false);
            WorkerSessionHelper.Run(session, () => _SaveAsync(account, serviceId), false);
            session.WaitForCompletion();
        }

        /// <summary>
        /// Get all accounts saved for a particular service.
        /// </summary>
        /// <param name="serviceId">The service identifier.</param>
        /// <returns>The accounts matching a service identifier</returns>
        public List<Xamarin.Auth.Account> FindAccountsForService(string serviceId) {
            var session = WorkerPool.Default.BeginSession<List<Xamarin.Auth.Account>>(false);
            WorkerSessionHelper.RunFunc<List<Xamarin.Auth.Account>>(session, () => _FindAccountsForServiceAsync(serviceId), false);
            session.WaitForCompletion();
            // A null session result becomes an empty list, so callers never receive null.
            return session.Result ?? new List<Xamarin.Auth.Account>();
        }

        /// <summary>
        /// Migrates the securely accounts.
        /// </summary>
        /// <param name="serviceId">The service identifier.</param>
        /// <param name="accountStoreAccounts">The callback to access previous <see cref="Xamarin.Auth.AccountStore"/></param>
        public void MigrateAllAccounts(string serviceId, Func<IEnumerable<Xamarin.Auth.Account>> accountStoreAccounts) {
            var session = WorkerPool.Default.BeginSession(false);
            WorkerSessionHelper.Run(session, () => _MigrateAllAccountsAsync(serviceId, accountStoreAccounts), false);
            session.WaitForCompletion();
        }
    }
}
