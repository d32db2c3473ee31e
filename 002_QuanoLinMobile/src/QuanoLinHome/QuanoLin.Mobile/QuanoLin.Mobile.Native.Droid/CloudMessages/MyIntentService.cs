/*
 * Runs as a background job that handles cloud-messaging intents: OnHandleWork routes each one by
 * its action string to either registration handling or message handling. For registration, it
 * builds a registration DTO, sends it only when the user is authenticated, and then stores the
 * prefixed token on the most recent login. For messages, it decodes a Base64, UTF-8 JSON payload
 * into a message type and reacts to gateway-offline, showers-ready and bus-error messages, mostly
 * by posting notifications. Dependencies are reached through the Injectable fields' @_ member. A
 * static set shared by all instances keeps a foreground error page from opening twice for the same
 * id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content;
using Android.Provider;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using BrineNex.Common.Communications.CloudMessages;
using BrineNex.Common.Communications.Models;
using QuanoLin.Mobile.Communications.Proxies;
using QuanoLin.Mobile.Core;
using QuanoLin.Mobile.Core.Services;
using QuanoLin.Mobile.Core.Services.CachePolicies;
using QuanoLin.Mobile.Entities;
using QuanoLin.Mobile.Entities.Repos;
using QuanoLin.Mobile.Infrastructure;
using DroidRootDetector;
using JobIntentService = Android.Support.V4.App.JobIntentService;
using System.Threading;
using Newtonsoft.Json;
using Firebase.Iid;
using UtilsLite;
using UtilsLite.Messaging;
using UtilsLite.Patterns;
using UtilsLite.Threading;
using UtilsLite.TypeExt;
using Login = QuanoLin.Mobile.Entities.Login;

namespace QuanoLin.Mobile.CloudMessages
{
    /// <summary>
    /// The BIND_JOB_SERVICE permission restricts binding to the system job scheduler, which is how
    /// JobIntentService delivers work on newer Android versions.
    /// </summary>
    [Service(Permission = "android.permission.BIND_JOB_SERVICE", Enabled = true, Exported = true)]
    public class MyIntentService : JobIntentServiceBase
    {
        public readonly Injectable<IMobileAppProxy>                 MobileAppProxy               = new Injectable<IMobileAppProxy>();
        public readonly Injectable<IMessageParser>                  MessageParser                = new Injectable<IMessageParser>();
        public readonly Injectable<IDatabase>                       Database                     = new Injectable<IDatabase>();
        public readonly Injectable<AppState>                        WritableAppState             = new Injectable<AppState>();
        public readonly Injectable<IPlantService>                   PlantService                 = new Injectable<IPlantService>();
        public readonly Injectable<IAppForegroundStateManager>      AppForegroundStateManager    = new Injectable<IAppForegroundStateManager>();
        public readonly Injectable<MyActivityManager>               ActivityManager              = new Injectable<MyActivityManager>();
        public readonly Injectable<IClock>                          Clock                        = new Injectable<IClock>();

        #region Public methods
        /// <summary>
        /// Schedules the intent for this service type under the base class's MyIntentServiceId job
        /// id, so that OnHandleWork later runs on a background thread.
        /// </summary>
        public static void EnqueueWork(Context context, Intent intent)
        {
            EnqueueWork(context, Java.Lang.Class.FromType(typeof(MyIntentService)), MyIntentServiceId, intent);
        }
        #endregion

        #region Private and protected methods
        /// <summary>
        /// The three type checks are separate ifs, not else-ifs, so a message matching none of them
        /// does nothing. A missing plant ends handling through the early returns. Any exception,
        /// including bad Base64 or a failed request, is handed to ExceptionManager instead of
        /// escaping the job.
        /// </summary>
        private void _HandleMessage(Intent intent)
        {
            try
            {
                // If the extra is absent, FromBase64String receives null and throws, which lands
                // in the catch block below.
                var          base64Message = intent.GetStringExtra("Base64Message");
                var          bytes = Convert.FromBase64String(base64Message);
                var          json  = System.Text.Encoding.UTF8.GetString(bytes);
                // The parser receives the JSON together with JsonConvert.DeserializeObject as its
                // deserializer and yields the concrete message type that the Is/As checks test.
                MessageBase  message =  MessageParser.@_.TryParse(json, JsonConvert.DeserializeObject);

                if (MessageHelper.Is<GatewayOfflineNotification>(message))
                {
                    Logger.WriteDebug("+++ GatewayOffline received");

                    var gatewayOffline = MessageHelper.As<GatewayOfflineNotification>(message);
                    // Messages for gateways not stored locally are dropped.
                    var plant          = Database.@_.Plants.TryGet(gatewayOffline.GatewayId);

                    if (plant == null)
                        return;

                    var communicationErrorIntent         = new Intent(this, typeof(CommunicationErrorActivity));
                    communicationErrorIntent.PutExtra("gatewayId", gatewayOffline.GatewayId);
                    communicationErrorIntent.PutExtra("gatewaySerial",plant.GatewaySerial);
                    communicationErrorIntent.PutExtra("isGatewayOffline48H", true);

                    // The id is the time since 1 January of the timestamp's own year, in tenths of
                    // a second. For example, 2 January 00:00:00 gives 86,400,000 ms / 100 =
                    // 864,000. Even 31 December stays near 316 million, which is within int range.
                    var notificationId = (int) (gatewayOffline.UtcTimestamp.Subtract(new DateTime(gatewayOffline.UtcTimestamp.Year, 1, 1)).TotalMilliseconds/100d);

                    NotificationHelper.Notify(notificationId, Resources.GetText(Resource.String.gatewayIsOffline48H), Resources.GetText(Resource.String.gatewayIsOffline48ModalMessage), Resource.Drawable.ic_stat_name, Resource.Color.gatewayIsOffline48H, communicationErrorIntent);
                }

                if (MessageHelper.Is<ShowersReadyNotification>(message))
                {
                    var notification = MessageHelper.As<ShowersReadyNotification>(message);

                    var notificationId = (int) (notification.UtcTimestamp.Subtract(new DateTime(notification.UtcTimestamp.Year, 1, 1)).TotalMilliseconds/100d);
                    // XOR with the gateway hash keeps two gateways that report at the same instant
                    // from sharing one notification id.
                    notificationId = notificationId ^ notification.GatewayId.GetHashCode();

                    var plant            = Database.@_.Plants.TryGet(notification.GatewayId);

                    if (plant == null)
                        return;

                    // Falls back to the gateway serial when the plant has no name.
                    var plantName        = plant.Name ?? plant.GatewaySerial;

                    var intentActivity= new Intent(this, typeof(LauncherActivity));
                    // While the app is in the foreground, this message produces no notification at
                    // all.
                    if (!AppForegroundStateManager.@_.IsForegroundApp )
                    {
                        // Uses the server's message text if present, otherwise the localized
                        // default, and appends the plant label in parentheses.
                        var title = (notification.Message ?? Resources.GetString(Resource.String.readySanitaryHotWaterMessage))
                                    + " (" + plantName + ")";
                        NotificationHelper.Notify(notificationId, title, string.Empty,  Resource.Drawable.ic_stat_name, Resource.Color.info, intentActivity);
                    }
                }
                
                // The base type matches both blocking and non-blocking errors. The separate
                // blocking check picks the title and the IsBlocking extra.
                if (MessageHelper.Is<BusErrorNotificationBase>(message))
                {
                    var isBlockingNotifications = MessageHelper.Is<BlockingErrorNotification>(message);
                    var notification = MessageHelper.As<BusErrorNotificationBase>(message);
                    
                    var plant            = Database.@_.Plants.TryGet(notification.GatewayId);

                    if (plant == null)
                        return;

                    var title            = isBlockingNotifications ?
                                       Resources.GetString(Resource.String.blockingErrorsPopupTitle) :
                                       Resources.GetString(Resource.String.nonBlockingFaultIssuedNotificationText);
                    var description      = notification.ErrorDescription;

                    var errorsIntent     = new Intent(this, typeof(ErrorPageLauncherActivity));
                    // Both names refer to the same Intent object, so the flag added later through
                    // notificationIntent also applies to errorsIntent.
                    var notificationIntent= errorsIntent;

                    errorsIntent.PutExtra("GatewayId", notification.GatewayId);
                    errorsIntent.PutExtra("Description", notification.ErrorDescription);
                    errorsIntent.PutExtra("FaultCode", notification.FaultCode);
                    errorsIntent.PutExtra("IsResettable", notification.IsResettable);
                    errorsIntent.PutExtra("IsBlocking", isBlockingNotifications);
                    errorsIntent.PutExtra("FaultIndex", notification.FaultIndex);
                    errorsIntent.PutExtra("Multiplicity", notification.Multiplicity);


                    //workaround for multithread communications while logging
                    if (AppState.@_.AuthToken.Authenticated)
                    {
                        // Blocks this job thread until the gateway's bus errors are fetched again.
                        // Because the cache policy is always expired, a fresh request is made. It
                        // is skipped when no authenticated token exists.
                        PlantService.@_.GetBusErrors(AppState.@_.AuthToken, notification.GatewayId, SystemCulture.Current, CacheExpirationPolicy.AlwaysExpired, CancellationToken.None).GetAwaiter().GetResult();
                    }

                    // Uses the same tenths-of-a-second-since-new-year formula as the other
                    // messages, before the gateway XOR.
                    var notificationId = (int)(notification.UtcTimestamp.Subtract(new DateTime(notification.UtcTimestamp.Year, 1, 1)).TotalMilliseconds/100d);
                    // Just to avoid collision between Sds_HwStorageReady and (Warning + BusErrors)
                    notificationId     = notificationId ^ notification.GatewayId.GetHashCode();

                    // In the background, a tappable notification is posted. In the foreground, the
                    // error page is opened directly instead.
                    if (!AppForegroundStateManager.@_.IsForegroundApp)
                    {
                        NotificationHelper.Notify(notificationId, title, description, Resource.Drawable.ic_stat_name, Resource.Color.info, notificationIntent);

                    }
                    else if(ms_notificationSet.Add(notificationId)) // for the current app instance avoid multiple alert showing.
                    {
                        // NewTask is needed because the activity is started from a service rather
                        // than from an activity context.
                        notificationIntent.AddFlags(ActivityFlags.NewTask);
                        StartActivity(errorsIntent);
                    }
                }
            }
            catch (Exception e)
            {
                ExceptionManager.Manage(e);
            }
        }

        /// <summary>
        /// Static and never cleared, so a given notification id opens the foreground error page at
        /// most once for the life of the process.
        /// </summary>
        private static readonly HashSet<Int32> ms_notificationSet = new HashSet<int>();

        /// <summary>
        /// Reads the registration token from the intent. Nothing happens when the token is absent.
        /// </summary>
        private void _HandleRegistration(Context context, Intent intent)
        {
            string        registrationId;

            try
            {
                registrationId    = intent.GetStringExtra("registration_id");
                
                if (registrationId != null)
                {
                    // The "__fcm__" prefix is part of both the value sent to the server and the
                    // value stored on the login.
                    registrationId = "__fcm__" + registrationId;
                    
                    // The Android ID is sent as the device's unique identifier.
                    var id         = Settings.Secure.GetString(context.ContentResolver, Settings.Secure.AndroidId);

                    var dto        = new MobileAppRegistrationDTO
                    {
                        AppId                = "com.calvidex.velis",
                        AppVersion           = Assembly.GetExecutingAssembly().GetName().Version.ToString(),
                        CloudRegistrationId  = registrationId,
                        OperatingSystem      = eMobileOperatingSystemDTO.Android,
                        DeviceUniqueId       = id,
                        SystemLanguage       = SystemCulture.Current.Name
                    };

                    // Retrieved here because WritableAppState is a not thread safe Singleton.
                    var appState         =  AppState.@_.TakeSnapshot();

                    // Unauthenticated users get no server registration and no stored token. The
                    // next registration intent will try again.
                    if (appState.AuthToken.Authenticated == false)
                    {
                        // The user is not already authenticated. No problems.
                    }
                    else
                    {
                        // The proxy call is async, so it runs inside a worker session. This
                        // synchronous job method waits for that session below.
                        var workerSession = WorkerPool.Default.BeginSession();

                        workerSession.Run(async () =>
                        {
                            // Here we could choose
                            // 1. to discard the Registration response and retry registering in a subsequent receipt
                            // 2. to keep a flag 'registrationToBeSent' to retry it without waiting for the next registration/refresh event.
                            var result    = await MobileAppProxy.@_.Register(appState.AuthToken, dto, CancellationToken.None);
                                                                                    
                            // The token is saved locally only after the server reports success, so
                            // a failed registration leaves the login unchanged.
                            if (result.Success)
                            {
                                // Only the most recent login is updated. If there is no login, the
                                // successful registration is not recorded.
                                var login = Database.@_.Logins.TryGetMostRecent();
                                
                                if (login != null)
                                {
                                    login.PushNotificationsToken = registrationId;
                                    login.RegisteredForPushNotificationsOn = Clock.@_.UtcNow;
                                    Database.@_.Logins.AddOrUpdate(login);
                                }
                            }
                        });

                        // Holds the job thread until the registration work completes or the 5000
                        // limit passes, so the service does not finish before the send has had a
                        // chance to run.
                        workerSession.WaitForCompletion(5000);
                    }
                }
            }
            catch (Exception e)
            {
                ExceptionManager.Manage(e);
            }
        }

        //
        // Handle an Intent that has come in via the device framework over Send
        // Messages.  onHandleIntent() is invoked on a separate thread from the main
        // UI thread, to let it do worker threading and such without boring holding
        // up our UI.
        protected override void OnHandleWork(Intent intent)
        {
            // The application context is used for reading the Android ID, rather than the service
            // instance.
            var context  = ApplicationContext;
            var action   = intent.Action;

            // A registration intent is handled and returns immediately. Intents with any other
            // action are ignored.
            if (action.Equals("com.google.android.c2dm.intent.REGISTRATION"))
            {
                _HandleRegistration(context, intent);
                return;
            }

            if (action.Equals("com.google.android.c2dm.intent.RECEIVE"))
            {
                // Received messages are decoded and dispatched by _HandleMessage.
                _HandleMessage(intent);
            }
        }
        #endregion
    }
}
