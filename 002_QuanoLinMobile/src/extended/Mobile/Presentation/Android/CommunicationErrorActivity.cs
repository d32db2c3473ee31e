/*
 * Shows an error screen for one gateway, picking an offline, offline-48h or generic
 * communication-error layout from Intent extras that StartMe writes. The title is taken from the
 * stored plant, or from a placeholder plant when none matches. The refresh buttons go back through
 * the launcher, and the config buttons start the WiFi configuration wizard. The getter properties
 * read the extras on every access and substitute empty strings or false when an extra is missing.
 */
using System;
using UtilsLite.Diagnostics;
using UtilsLite.Droid;
using UtilsLite.Extensions;
using UtilsLite.Patterns;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using UtilsLite;
using BrineNex.Mobile.WiFiConfiguration.Wizards;
using QuanoLin.Mobile.Core;
using QuanoLin.Mobile.Entities;
using QuanoLin.Mobile.Entities.Repos;
using QuanoLin.Mobile.Infrastructure;
using QuanoLin.Mobile.NewWiFiConfiguration;

namespace QuanoLin.Mobile
{
    [Activity(Theme = "@style/Theme.Default", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class CommunicationErrorActivity : FragmentActivityBase
    {
        public readonly Injectable<IDatabase> Database = new Injectable<IDatabase>();
        protected override bool _RequiresAuthentication => false;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.communication_error_activity);

            // A blank id is replaced with "_" before the lookup. When no plant is found, a new
            // Plant carrying that id supplies the name, and a blank result shows "N/A".
            String gatewayId = GatewayId.IsNullOrBlank() ? "_" : GatewayId;
            Plant plant = Database._.Plants.TryGet(gatewayId);
            if (plant == null)
            {
                plant = new Plant();
                plant.GatewayId = gatewayId;
            }

            String name = plant.NameOrDefault();
            FindViewById<TextView>(Resource.Id.communicationErrorActivity_tvTitle).Text = name.IsNullOrBlank()
                ? "N/A"
                : name;

            // Each pair of buttons shares one handler; the pairs belong to the different layout
            // variants below.
            FindViewById<Button>(Resource.Id.communicationErrorActivity_btnRefresh).Click += _Handle_BtnRefresh_Click;
            FindViewById<Button>(Resource.Id.communicationErrorActivity_btnRefreshSerial).Click += _Handle_BtnRefresh_Click;
            FindViewById<Button>(Resource.Id.communicationErrorActivity_btnConfig).Click += _Handle_BtnConfigWifi_Click;
            FindViewById<Button>(Resource.Id.communicationErrorActivity_btnConfigSerial).Click += _Handle_BtnConfigWifi_Click;
            FindViewById<ImageView>(Resource.Id.communicationErrorActivity_menu).Click += (sender, args) => { StartActivity(typeof(SettingsActivity)); };
            FindViewById<ImageView>(Resource.Id.choosePlantActivity_ivBack).Click += (sender, args) =>
            {
                OnBackPressed();
            };

            // The offline flag is checked first. StartMe sets at most one of the two flags, and
            // ServerError sets neither, which leads to the generic layout.
            if (IsGatewayOffline)
            {
                FindViewById<TextView>(Resource.Id.communicationErrorActivity_tvSubtitle).Text = Resources.GetText(Resource.String.communicationErrorActivity_plantOffline);
                FindViewById<LinearLayout>(Resource.Id.communicationErrorActivity_gatewayOfflineVersion).VisibleOrGone(true);
            }
            else if (IsGatewayOffline48H)
            {
                FindViewById<TextView>(Resource.Id.communicationErrorActivity_tvSubtitle).Text = Resources.GetText(Resource.String.communicationErrorActivity_plantOffline);
                FindViewById<LinearLayout>(Resource.Id.communicationErrorActivity_gatewayOfflineVersionSerial).VisibleOrGone(true);
            }
            else
            {
                FindViewById<TextView>(Resource.Id.communicationErrorActivity_tvSubtitle).Text = Resources.GetText(Resource.String.communicationErrorActivity_communicationError);
                FindViewById<LinearLayout>(Resource.Id.communicationErrorActivity_genericVersion).VisibleOrGone(true);
            }

        }
        public String GatewayId => Intent.GetStringExtra(IntentKeys.GatewayId) ?? string.Empty;

        public String GatewaySerial => Intent.GetStringExtra(IntentKeys.GatewaySerial) ?? string.Empty;
        public bool IsGatewayOffline => Intent.GetBooleanExtra(IntentKeys.IsGatewayOffline, false);
        public bool IsGatewayOffline48H => Intent.GetBooleanExtra(IntentKeys.IsGatewayOffline48H, false);

        private void _Handle_BtnConfigWifi_Click(Object sender, EventArgs e)
        {
            WifiConfigWizardActivity.StartMe(this);
        }

        private void _Handle_BtnRefresh_Click(Object sender, EventArgs e)
        {
            // With no gateway id, the launcher is started normally; otherwise it is restarted as
            // root for this gateway.
            if (GatewayId.IsNullOrBlank())
            {
                StartActivity(typeof(AppLauncherActivity));
                return;
            }

            AppLauncherActivity.StartAsRoot(this, GatewayId);
        }

        public static void StartMe(Context context, string gatewayId, String gatewaySerial, eErrorType type)
        {
            Check.That<PreCondition>().WithId("170424115934").IsNotNull(context);
            // While a WiFi configuration wizard is active, the request is ignored and no error
            // screen opens.
            if (WiFiConfigWizard.Current != null)
                return;

            var intent = new Intent(context, typeof(CommunicationErrorActivity));

            intent.PutExtra(IntentKeys.GatewayId, gatewayId ?? string.Empty);
            intent.PutExtra(IntentKeys.GatewaySerial, gatewaySerial ?? string.Empty);
            // The enum value is stored as two booleans; for example, Offline48H gives false and
            // true, and ServerError gives false and false.
            intent.PutExtra(IntentKeys.IsGatewayOffline, type == eErrorType.Offline);
            intent.PutExtra(IntentKeys.IsGatewayOffline48H, type == eErrorType.Offline48H);

            // With ClearTop, an existing instance of this activity in the task is brought forward,
            // and activities above it are closed.
            intent.AddFlags(ActivityFlags.ClearTop);
            context.StartActivity(intent);
        }

        public class IntentKeys
        {
            public const string GatewayId = "gatewayId";
            public const string GatewaySerial = "gatewaySerial";
            public static string IsGatewayOffline = "isGatewayOffline";
            public const string IsGatewayOffline48H = "isGatewayOffline48H";
        }

        public enum eErrorType
        {
            /// <summary>
            /// ServerError maps to neither offline flag, so it selects the generic error layout.
            /// </summary>
            ServerError = 0,
            Offline,
            Offline48H
        }
    }
}
