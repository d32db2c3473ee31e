// Stand-in for the phone under the app: the state the Android system keeps (UI thread, task of activities, shown dialogs,
// toasts, notifications, data folder, the app's resources) and the few entry points a console "phone" drives it with.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content;

namespace QuanoLin.AndroidStandIn
{
    /// <summary>A notification the app posted through NotificationManager.Notify.</summary>
    public sealed class PostedNotification
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public string Text { get; set; }
        public Intent ContentIntent { get; set; }
    }

    public static class Host
    {
        private static readonly UiThread ms_uiThread = new UiThread();
        private static readonly object ms_lock = new object();
        private static readonly List<Exception> ms_crashes = new List<Exception>();
        private static string ms_packageName;
        private static string ms_dataFolder = Path.Combine(Path.GetTempPath(), "quanolin-android-standin");

        #region Settings
        /// <summary>Folder under which the app's private data (files, shared preferences, secure storage) lives.</summary>
        public static string DataFolder
        {
            get { return ms_dataFolder; }
            set { ms_dataFolder = value; }
        }

        /// <summary>The app's package name (Context.PackageName); by default the namespace of the application class.</summary>
        public static string PackageName
        {
            get { return ms_packageName ?? (Application != null ? Application.GetType().Namespace : null); }
            set { ms_packageName = value; }
        }

        /// <summary>The WiFi networks a scan of the phone finds; the phone is connected to the first until it joins another.</summary>
        public static readonly List<string> VisibleWifiNetworks = new List<string> { "HomeWiFi" };

        /// <summary>
        /// The WiFi networks a scan finds: those of VisibleWifiNetworks, to which it adds the access points in range that the address of the
        /// phone's http_proxy setting tells of (the gateway stand-in, standing in for the gateway's radio too).
        /// </summary>
        public static IList<string> ScanWifi()
        {
            var proxy = Environment.GetEnvironmentVariable("http_proxy") ?? Environment.GetEnvironmentVariable("HTTP_PROXY");
            if (proxy != null)
            {
                try
                {
                    using (var client = new System.Net.Http.HttpClient(new System.Net.Http.SocketsHttpHandler { UseProxy = false }) { Timeout = TimeSpan.FromSeconds(2) })
                    {
                        var inRange = client.GetStringAsync(proxy.TrimEnd('/') + "/accesspoints").GetAwaiter().GetResult();
                        VisibleWifiNetworks.AddRange(inRange.Split('\n', StringSplitOptions.RemoveEmptyEntries).Except(VisibleWifiNetworks).ToArray());
                    }
                }
                catch (Exception e) when (e is System.Net.Http.HttpRequestException || e is System.Threading.Tasks.TaskCanceledException)
                {
                }
            }
            return VisibleWifiNetworks.ToArray();
        }

        private static string ms_connectedWifi;

        /// <summary>The WiFi network the phone is on (WifiManager.ConnectionInfo), or null.</summary>
        public static string ConnectedWifi
        {
            get { return ms_connectedWifi ?? VisibleWifiNetworks.FirstOrDefault(); }
        }

        /// <summary>
        /// The phone joins that WiFi network (the person in the phone's settings, or the app through WifiManager): it is the current
        /// one from now on, in range if it was not, and the network callbacks lose the one before and get the new one.
        /// </summary>
        public static void JoinWifi(string ssid)
        {
            if (ssid == ConnectedWifi)
            {
                return;
            }
            if (!VisibleWifiNetworks.Contains(ssid))
            {
                VisibleWifiNetworks.Add(ssid);
            }
            ms_connectedWifi = ssid;
            Android.Net.ConnectivityManager.OnWifiChanged();
        }

        /// <summary>The phone's language (a tag such as it-IT, Java's Locale.Default), or null for the culture of the process.</summary>
        public static string Locale { get; private set; }

        /// <summary>Where the phone is (Milan, by default); null means the phone does not know its position.</summary>
        public static Tuple<double, double> Position { get; set; } = Tuple.Create(45.4642, 9.19);

        internal static Android.Locations.Location LastLocation(string provider)
        {
            var position = Position;
            if (position == null)
            {
                return null;
            }
            return new Android.Locations.Location(provider)
            {
                Latitude = position.Item1,
                Longitude = position.Item2,
                Accuracy = 20f,
                Time = Java.Lang.JavaSystem.CurrentTimeMillis(),
            };
        }

        /// <summary>The app's Resource class (a nested class per kind, with int constants).</summary>
        public static Type ResourceClass { get; private set; }

        /// <summary>The app's resources folder (with layout/ and values/).</summary>
        public static string ResourcesFolder { get; private set; }

        /// <summary>Registers the app's resources: the designer class that maps names to ids, and the folder of the files.</summary>
        public static void RegisterResources(Type resourceClass, string resourcesFolder)
        {
            ResourceClass = resourceClass;
            ResourcesFolder = resourcesFolder;
            ResourceNames.Reset();

            var update = resourceClass.GetMethod("UpdateIdValues", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static);
            if (update != null)
            {
                update.Invoke(null, null);
            }
        }

        /// <summary>The name of the app's resource of that kind ("Id", "Layout", "String"...) and id, or null.</summary>
        public static string ResourceName(string kind, int id)
        {
            return ResourceNames.NameOf(kind, id);
        }
        #endregion

        #region State
        public static UiThread UiThread
        {
            get { return ms_uiThread; }
        }

        public static Application Application { get; internal set; }

        /// <summary>The task's activities, the bottom first.</summary>
        public static IReadOnlyList<Activity> Activities
        {
            get { return ActivityStack.Activities; }
        }

        /// <summary>The activity on top (the one on screen), or null.</summary>
        public static Activity CurrentActivity
        {
            get { return ActivityStack.Top; }
        }

        /// <summary>The dialogs on screen, the last shown last.</summary>
        public static readonly List<Dialog> OpenDialogs = new List<Dialog>();

        /// <summary>Every toast shown, in order.</summary>
        public static readonly List<string> Toasts = new List<string>();

        /// <summary>Every notification posted, in order.</summary>
        public static readonly List<PostedNotification> Notifications = new List<PostedNotification>();

        /// <summary>Every download the app asked the phone for, in order (the file and its address).</summary>
        public static readonly List<string> Downloads = new List<string>();

        /// <summary>Whether the phone's home screen is on screen, the app in the background (Home, until Resume or a start of an activity).</summary>
        public static bool AtHome
        {
            get { return ActivityStack.AtHome; }
        }

        /// <summary>The intent of the other app of the phone on screen over the app (opened by an intent of ExternalIntents), or null.</summary>
        public static Intent OtherApp
        {
            get { return ActivityStack.OtherApp; }
        }

        /// <summary>Intents with an action and no class (open a web page, the WiFi settings...) that other apps of the phone would handle.</summary>
        public static readonly List<Intent> ExternalIntents = new List<Intent>();

        /// <summary>Exceptions thrown by work that ran on the UI thread (on a phone each would end the app).</summary>
        public static IReadOnlyList<Exception> Crashes
        {
            get
            {
                lock (ms_lock)
                {
                    return ms_crashes.ToArray();
                }
            }
        }

        public static event Action<Exception> Crashed;

        internal static void RecordCrash(Exception e)
        {
            lock (ms_lock)
            {
                ms_crashes.Add(e);
            }
            Crashed?.Invoke(e);
        }
        #endregion

        #region What the phone does
        /// <summary>
        /// Starts the app as the system does: on the UI thread, calls the application's OnCreate, then starts the launcher activity.
        /// </summary>
        public static void Start(Application application, Type launcherActivity)
        {
            UiThread.Invoke(() =>
            {
                Application = application;
                application.OnCreate();
                var intent = new Intent(application, launcherActivity);
                intent.AddFlags(ActivityFlags.NewTask);
                application.StartActivity(intent);
            });
        }

        /// <summary>
        /// The back key: leaves the other app on screen back to the app, else cancels the dialog on top if there is one, otherwise
        /// calls the current activity's OnBackPressed.
        /// </summary>
        public static void Back()
        {
            UiThread.Invoke(() =>
            {
                if (AtHome)
                {
                    return;
                }
                if (OtherApp != null)
                {
                    ActivityStack.LeaveOtherApp();
                    return;
                }
                if (OpenDialogs.Count > 0)
                {
                    OpenDialogs[OpenDialogs.Count - 1].OnBackPressed();
                    return;
                }
                CurrentActivity?.OnBackPressed();
            });
        }

        /// <summary>The home key: the app goes to the background (its activities stop).</summary>
        public static void Home()
        {
            UiThread.Invoke(ActivityStack.Home);
        }

        /// <summary>The app picked again from the home screen: its activity on top comes back to the foreground.</summary>
        public static void Resume()
        {
            UiThread.Invoke(ActivityStack.Resume);
        }

        /// <summary>A tap on the n-th notification posted (1 the first): the phone starts the activity its intent names, in the app's task.</summary>
        public static void TapNotification(int n)
        {
            var intent = n >= 1 && n <= Notifications.Count ? Notifications[n - 1].ContentIntent : null;
            if (intent == null)
            {
                throw new ArgumentException("No notification " + n + " to tap (" + Notifications.Count + " posted)");
            }
            UiThread.Invoke(() => Application.StartActivity(intent.AddFlags(ActivityFlags.NewTask)));
        }

        /// <summary>The person sets the phone's language (as in its settings): Locale changes and the system broadcasts LOCALE_CHANGED.</summary>
        public static void ChangeLocale(string tag)
        {
            Locale = System.Globalization.CultureInfo.GetCultureInfo(tag).Name;
            Context.Deliver(Application, new Intent(Intent.ActionLocaleChanged));
        }
        #endregion
    }
}
