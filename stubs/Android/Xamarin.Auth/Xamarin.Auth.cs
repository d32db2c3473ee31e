// Stand-in for Xamarin.Auth's Account and AccountStore (Xamarin.Auth for Android): accounts of a service, kept in a
// file under QuanoLin.AndroidStandIn.Host.DataFolder (on a phone: the app's key store).
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using QuanoLin.AndroidStandIn;

namespace Xamarin.Auth
{
    public class Account
    {
        public Account()
        {
            Properties = new Dictionary<string, string>();
        }

        public Account(string username, IDictionary<string, string> properties)
        {
            Username = username;
            Properties = properties == null ? new Dictionary<string, string>() : new Dictionary<string, string>(properties);
        }

        public string Username { get; set; }

        public Dictionary<string, string> Properties { get; }
    }

    /// <summary>
    /// Accounts are kept as plain JSON, one file per service, unlike Xamarin.Auth on Android, which
    /// keeps every account encrypted in one password-protected KeyStore file among the app's
    /// private files.
    /// </summary>
    public class AccountStore
    {
        private static readonly object ms_lock = new object();

        private AccountStore()
        {
        }

        public static AccountStore Create()
        {
            return new AccountStore();
        }

        public IEnumerable<Account> FindAccountsForService(string serviceId)
        {
            lock (ms_lock)
            {
                return _Read(serviceId).Select(x => new Account(x.Key, x.Value)).ToList();
            }
        }

        public void Save(Account account, string serviceId)
        {
            lock (ms_lock)
            {
                var accounts = _Read(serviceId);
                accounts[account.Username] = account.Properties;
                _Write(serviceId, accounts);
            }
        }

        public void Delete(Account account, string serviceId)
        {
            lock (ms_lock)
            {
                var accounts = _Read(serviceId);
                accounts.Remove(account.Username);
                _Write(serviceId, accounts);
            }
        }

        private static string _Path(string serviceId)
        {
            return Path.Combine(Host.DataFolder, "xamarin_auth", serviceId + ".json");
        }

        private static Dictionary<string, Dictionary<string, string>> _Read(string serviceId)
        {
            var path = _Path(serviceId);
            return File.Exists(path)
                ? JsonSerializer.Deserialize<Dictionary<string, Dictionary<string, string>>>(File.ReadAllText(path))
                : new Dictionary<string, Dictionary<string, string>>();
        }

        private static void _Write(string serviceId, Dictionary<string, Dictionary<string, string>> accounts)
        {
            var path = _Path(serviceId);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, JsonSerializer.Serialize(accounts));
        }
    }
}
