// Stand-in for Xamarin.Essentials.SecureStorage (Xamarin.Essentials for Android): key/value strings kept, like
// Xamarin.Essentials does, in the app's shared preferences (not encrypted here).
using System.Threading.Tasks;
using Android.Content;

namespace Xamarin.Essentials
{
    /// <summary>
    /// GetAsync and SetAsync take null or blank keys and null values here, where Xamarin.Essentials
    /// throws ArgumentNullException for them.
    /// </summary>
    public static class SecureStorage
    {
        private const string k_preferencesName = "xamarinessentials.securestorage";

        public static Task<string> GetAsync(string key)
        {
            return Task.FromResult(_Preferences().GetString(key, null));
        }

        public static Task SetAsync(string key, string value)
        {
            _Preferences().Edit().PutString(key, value).Commit();
            return Task.CompletedTask;
        }

        public static bool Remove(string key)
        {
            var preferences = _Preferences();
            bool had = preferences.Contains(key);
            preferences.Edit().Remove(key).Commit();
            return had;
        }

        private static ISharedPreferences _Preferences()
        {
            return Context.PreferencesNamed(k_preferencesName);
        }
    }
}
