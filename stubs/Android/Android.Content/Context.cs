// Stand-in for Android.Content.Context and ContextWrapper (Android platform): resources, system services, starting
// activities and services, broadcasts, shared preferences. All contexts of the app share the phone's state (Host).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content.Res;
using Android.Locations;
using Android.Net;
using Android.Net.Wifi;
using Android.OS;
using Android.Views;
using Android.Views.InputMethods;
using QuanoLin.AndroidStandIn;

namespace Android.Content
{
    public enum FileCreationMode
    {
        Private = 0,
    }

    public abstract class Context : Java.Lang.Object
    {
        public const string ConnectivityService = "connectivity";
        public const string DownloadService = "download";
        public const string InputMethodService = "input_method";
        public const string LayoutInflaterService = "layout_inflater";
        public const string LocationService = "location";
        public const string NotificationService = "notification";
        public const string VibratorService = "vibrator";
        public const string WifiService = "wifi";
        public const string WindowService = "window";

        private static readonly object ms_lock = new object();
        private static readonly Dictionary<string, Java.Lang.Object> ms_services = new Dictionary<string, Java.Lang.Object>();
        private static readonly List<KeyValuePair<BroadcastReceiver, IntentFilter>> ms_receivers = new List<KeyValuePair<BroadcastReceiver, IntentFilter>>();
        private static readonly Dictionary<Type, Service> ms_runningServices = new Dictionary<Type, Service>();
        private static readonly Dictionary<string, ISharedPreferences> ms_preferences = new Dictionary<string, ISharedPreferences>();
        private static readonly ContentResolver ms_contentResolver = new ContentResolver();
        private static readonly AssetManager ms_assets = new AssetManager();

        protected Context()
        {
        }

        protected Context(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        #region Resources
        public virtual Resources Resources
        {
            get { return Resources.Shared; }
        }

        public virtual Resources.Theme Theme
        {
            get { return Resources.Theme.Shared; }
        }

        public AssetManager Assets
        {
            get { return ms_assets; }
        }

        public ContentResolver ContentResolver
        {
            get { return ms_contentResolver; }
        }

        public string PackageName
        {
            get { return Host.PackageName; }
        }

        public Context ApplicationContext
        {
            get { return Host.Application; }
        }

        public string GetString(int resId)
        {
            return Resources.GetString(resId);
        }

        public string GetText(int resId)
        {
            return Resources.GetText(resId);
        }
        #endregion

        #region System services
        /// <summary>The phone's services: WiFi on and connected, notifications recorded, vibrator and the rest doing nothing.</summary>
        public virtual Java.Lang.Object GetSystemService(string name)
        {
            if (name == LayoutInflaterService)
            {
                return new LayoutInflater(this);
            }
            lock (ms_lock)
            {
                Java.Lang.Object service;
                if (!ms_services.TryGetValue(name, out service))
                {
                    service = _CreateService(name);
                    ms_services[name] = service;
                }
                return service;
            }
        }

        private static Java.Lang.Object _CreateService(string name)
        {
            switch (name)
            {
                case ConnectivityService:
                    return new ConnectivityManager();
                case DownloadService:
                    return new DownloadManager();
                case InputMethodService:
                    return new InputMethodManager();
                case LocationService:
                    return new LocationManager();
                case NotificationService:
                    return new NotificationManager();
                case VibratorService:
                    return new Vibrator();
                case WifiService:
                    return new WifiManager();
                case WindowService:
                    return new WindowManagerImpl();
                default:
                    // For a name with no service, Android returns null; this stub throws instead,
                    // and it also throws for real Android services it does not imitate.
                    throw new InvalidOperationException("The Android stand-in has no system service \"" + name + "\"");
            }
        }
        #endregion

        #region Activities and services
        public virtual void StartActivity(Intent intent)
        {
            ActivityStack.Start(this, intent, -1);
        }

        public void StartActivity(Type type)
        {
            StartActivity(new Intent(this, type));
        }

        /// <summary>Creates the service of the intent's class (once) and gives it the intent, on the UI thread.</summary>
        public ComponentName StartService(Intent intent)
        {
            Host.UiThread.Post(() =>
            {
                Service service;
                lock (ms_lock)
                {
                    if (!ms_runningServices.TryGetValue(intent.ComponentType, out service))
                    {
                        service = (Service)Activator.CreateInstance(intent.ComponentType, true);
                        ms_runningServices[intent.ComponentType] = service;
                        service.OnCreate();
                    }
                }
                // The start id here is always 1; Android gives each start request a new,
                // increasing id.
                service.OnStartCommand(intent, StartCommandFlags.None, 1);
            });
            return new ComponentName(PackageName, intent.ComponentType.FullName);
        }

        public bool StopService(Intent intent)
        {
            Service service;
            lock (ms_lock)
            {
                if (!ms_runningServices.TryGetValue(intent.ComponentType, out service))
                {
                    return false;
                }
                ms_runningServices.Remove(intent.ComponentType);
            }
            Host.UiThread.Post(service.OnDestroy);
            return true;
        }

        /// <summary>The phone grants every permission the app asks for.</summary>
        public Android.Content.PM.Permission CheckSelfPermission(string permission)
        {
            return Android.Content.PM.Permission.Granted;
        }
        #endregion

        #region Broadcasts
        public Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter)
        {
            lock (ms_lock)
            {
                ms_receivers.Add(new KeyValuePair<BroadcastReceiver, IntentFilter>(receiver, filter));
            }
            // This stub keeps no sticky broadcasts and returns null on every call; Android returns
            // the last sticky intent matching the filter, if there is one.
            return null;
        }

        public void UnregisterReceiver(BroadcastReceiver receiver)
        {
            lock (ms_lock)
            {
                // An unknown receiver is silently ignored here; Android throws
                // IllegalArgumentException when the receiver was never registered.
                ms_receivers.RemoveAll(x => x.Key == receiver);
            }
        }

        /// <summary>Delivers the intent, on the UI thread, to every registered receiver whose filter has its action.</summary>
        public void SendBroadcast(Intent intent)
        {
            Deliver(this, intent);
        }

        /// <summary>
        /// Delivers a broadcast (of the app or of the phone's system) to the registered receivers and to those of the app's manifest,
        /// after the current UI work.
        /// </summary>
        internal static void Deliver(Context context, Intent intent)
        {
            Host.UiThread.Post(() =>
            {
                List<BroadcastReceiver> receivers = _DeclaredReceivers(intent);
                lock (ms_lock)
                {
                    foreach (var item in ms_receivers)
                    {
                        // Registered filters are matched on the action alone; Android also checks
                        // the intent's categories, data and type against the filter.
                        if (item.Value.HasAction(intent.Action))
                        {
                            receivers.Add(item.Key);
                        }
                    }
                }
                foreach (var receiver in receivers)
                {
                    // Every receiver gets the sending context here; Android gives a registered
                    // receiver the context that registered it, and a declared receiver the
                    // application context.
                    receiver.OnReceive(context, intent);
                }
            });
        }

        /// <summary>
        /// The receivers the app declares in its manifest (here the [BroadcastReceiver] classes) with a filter that takes the intent:
        /// its action and every category of the intent. Android makes a new one for each broadcast, given the application context.
        /// </summary>
        private static List<BroadcastReceiver> _DeclaredReceivers(Intent intent)
        {
            var receivers = new List<BroadcastReceiver>();
            foreach (var type in Host.Application == null ? new Type[0] : Host.Application.GetType().Assembly.GetTypes())
            {
                if (typeof(BroadcastReceiver).IsAssignableFrom(type) && type.GetCustomAttribute<BroadcastReceiverAttribute>() != null
                    && type.GetCustomAttributes<IntentFilterAttribute>().Any(f => f.Actions.Contains(intent.Action)
                        && intent.Categories.All((f.Categories ?? new string[0]).Contains)))
                {
                    receivers.Add((BroadcastReceiver)Activator.CreateInstance(type, true));
                }
            }
            return receivers;
        }
        #endregion

        #region Preferences
        /// <summary>The preferences of that name: kept in memory and in a file under Host.DataFolder.</summary>
        public ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode)
        {
            return PreferencesNamed(name);
        }

        /// <summary>The one instance of the preferences of that name (also used by the stand-in of Xamarin.Essentials' SecureStorage).</summary>
        internal static ISharedPreferences PreferencesNamed(string name)
        {
            lock (ms_lock)
            {
                ISharedPreferences preferences;
                if (!ms_preferences.TryGetValue(name, out preferences))
                {
                    preferences = new SharedPreferences(name);
                    ms_preferences[name] = preferences;
                }
                return preferences;
            }
        }
        #endregion
    }

    public class ContextWrapper : Context
    {
        public ContextWrapper()
        {
        }

        protected ContextWrapper(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }

    public sealed class ContentResolver : Java.Lang.Object
    {
        internal ContentResolver()
        {
        }
    }

    public sealed class ComponentName : Java.Lang.Object
    {
        public ComponentName(string packageName, string className)
        {
            PackageName = packageName;
            ClassName = className;
        }

        public string PackageName { get; }

        public string ClassName { get; }
    }
}
