/*
 * Shows one button per stored plant and, when a button is tapped, completes login for that plant's
 * gateway and then opens the main screen, an error screen or the launcher, depending on the
 * result. The button list is built by posting a message through m_pauseHandlerDelegate, once in
 * OnCreate and again whenever the database reports a Plant added or changed. Those database
 * reports first go through m_dbEventSuppressor, and only its Survived event posts the rebuild
 * message. Database listeners are attached in OnStart and detached in OnStop, and the handler is
 * paused and resumed together with the activity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UtilsLite;
using UtilsLite.Droid;
using UtilsLite.Extensions;
using UtilsLite.Patterns;
using System.Threading;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Widget;
using UtilsLite.Diagnostics;
using QuanoLin.Mobile.Core;
using QuanoLin.Mobile.Entities;
using QuanoLin.Mobile.Entities.Repos;
using QuanoLin.Mobile.Infrastructure;
using QuanoLin.Mobile.NewWiFiConfiguration;

namespace QuanoLin.Mobile
{
    [Activity(Theme = "@style/Theme.Default", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class ChoosePlantActivity : FragmentActivityBase, IButtonWithArrowClickHandler
    {
        public readonly Injectable<IDatabase> Database = new Injectable<IDatabase>();
        public readonly Injectable<ILoginWorkflow> LoginWorkflow = new Injectable<ILoginWorkflow>();
        /// <summary>
        /// Receives only Plant add and change notifications. Its Survived event is what posts a
        /// list rebuild.
        /// </summary>
        private readonly RepeatedEventSuppressor<Null, EventArgs> m_dbEventSuppressor = new RepeatedEventSuppressor<Null, EventArgs>(100);
        public PauseHandlerDelegate m_pauseHandlerDelegate;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // Without an authenticated token the activity closes at once, skipping the layout, the
            // suppressor subscription, the handler and the first rebuild.
            if (!AppState.AuthToken.Authenticated)
            {
                Logger.WriteWarning("App was killed by Android");
                Finish();
                return;
            }
            SetContentView(Resource.Layout.choose_plant_activity);

            // Removing the handler before adding it keeps exactly one subscription on the
            // suppressor.
            m_dbEventSuppressor.Survived -= _Handle_DbRepetedEventSuppressor_Survived;
            m_dbEventSuppressor.Survived += _Handle_DbRepetedEventSuppressor_Survived;
            m_pauseHandlerDelegate = new PauseHandlerDelegate(_OnMessageReceived, null);
            // This first message fills the plant list for the first time.
            Message msg = m_pauseHandlerDelegate.ObtainMessage();
            m_pauseHandlerDelegate.SendMessage(msg);

            FindViewById<ImageView>(Resource.Id.choosePlantActivity_ivBack).Click += (sender, args) =>
            {
                OnBackPressed();
            };

           FindViewById<Button>(Resource.Id.AddingNuovoVelisBtn).Click += _Handle_AddNewVelis_Click;

           FontManager.SetTypefaceRecursive(FindViewById<LinearLayout>(Resource.Id.linearLayout1));
        }

        private void _Handle_DbRepetedEventSuppressor_Survived(object sender, SurvivedEventArgs<Null, EventArgs> e)
        {
            // Posts the same message as OnCreate, so a surviving burst of Plant changes rebuilds
            // the whole list.
            Message msg = m_pauseHandlerDelegate.ObtainMessage();
            m_pauseHandlerDelegate.SendMessage(msg);
        }

        private void _Handle_AddNewVelis_Click(object sender, EventArgs e)
        {
            // In demo mode the add button does nothing.
            if (AppState.DemoMode)
                return;

            WifiConfigWizardActivity.StartMe(this);
        }

        /// <summary>
        /// The id is the gateway id that _OnMessageReceived gave the fragment. The using block
        /// keeps the wait dialog open until every branch and catch below has finished. The three
        /// error results open CommunicationErrorActivity and then close this screen. MissingPlant
        /// restarts the launcher as root. Success starts MainActivity as root but does not call
        /// Finish here.
        /// </summary>
        async void IButtonWithArrowClickHandler.OnContentClick(string id)
        {
            var cts = new CancellationTokenSource();
            using (MessageBox.ShowWait(this, cts))
            {
                try
                {
                    LoginWorkflowResult result = await LoginWorkflow._.CompleteLogin(id, cts.Token);
                    switch (result.Result)
                    {
                        case eLoginWorkflowResult.ServerError:
                        case eLoginWorkflowResult.BusAccessError:
                            CommunicationErrorActivity.StartMe(this, result.GatewayId, result.GatewaySerial, CommunicationErrorActivity.eErrorType.ServerError);
                            Finish();
                            break;

                        case eLoginWorkflowResult.GatewayOffline48H:
                            CommunicationErrorActivity.StartMe(this, result.GatewayId, result.GatewaySerial, CommunicationErrorActivity.eErrorType.Offline48H);
                            Finish();
                            break;

                        case eLoginWorkflowResult.GatewayOffline:
                            CommunicationErrorActivity.StartMe(this, result.GatewayId, result.GatewaySerial, CommunicationErrorActivity.eErrorType.Offline);
                            Finish();
                            break;

                        case eLoginWorkflowResult.MissingPlant:
                            AppLauncherActivity.StartAsRoot(this, false);
                            Finish();
                            break;

                        case eLoginWorkflowResult.Success:
                            MainActivity.StartAsRoot(this, result.GatewayId, Database._);
                            break;
                        default:
                            // Any result value not listed above ends up here.
                            throw new ArgumentOutOfRangeException();
                    }
                }
                catch (MissingPlantException ex)
                {
                    ExceptionManager.Manage(ex);
                    AppLauncherActivity.StartAsRoot(this, false);
                }
                catch (TaskCanceledException)
                {
                    // A cancellation of cts surfaces from CompleteLogin as TaskCanceledException.
                    // It is reported as a cancelled login, and the user stays on this screen.
                    MessageBox.ShowInfo(this, Resources.GetText(Resource.String.choosePlantActivity_formAuthenticator_loginCanceled));
                }
                catch (InternetUnreachableException)
                {
                    MessageBox.ShowInfo(this, Resources.GetString(Resource.String.commonstring_error_internet_unreachable));
                }
            }
        }

        /// <summary>
        /// When coming from login, ClearTask | NewTask makes this activity the root of a fresh
        /// task. The FromLogin extra is written here but is not read anywhere in this class.
        /// </summary>
        public static void StartMe(Activity context, bool fromLogin)
        {
            Check.That<PreCondition>().WithId("160512153238").IsNotNull(context);

            var intent = new Intent(context, typeof(ChoosePlantActivity));
            if (fromLogin)
                intent.AddFlags(ActivityFlags.ClearTask | ActivityFlags.NewTask);

            intent.PutExtra(IntentKeys.FromLogin, fromLogin);
            context.StartActivity(intent);
        }

        protected override void OnStop()
        {
            base.OnStop();
            // Mirrors OnStart, so database events are only handled while the activity is started.
            Database._.EntityChanged -= _Handle_Database_EntityAddedOrChanged;
            Database._.EntityAdded -= _Handle_Database_EntityAddedOrChanged;
        }

        protected override void OnStart()
        {
            base.OnStart();
            Database._.EntityChanged += _Handle_Database_EntityAddedOrChanged;
            Database._.EntityAdded += _Handle_Database_EntityAddedOrChanged;
        }
        protected override void OnPause()
        {
            base.OnPause();
            m_pauseHandlerDelegate.Pause();
        }

        protected override void OnResume()
        {
            base.OnResume();
            m_pauseHandlerDelegate.Resume();
        }

        private void _Handle_Database_EntityAddedOrChanged(object sender, UtilsLite.EventArgs<IEntity> e)
        {
            if (e.Value is Plant)
                m_dbEventSuppressor.NotifyEvent(Null.Instance, EventArgs.Empty);
        }

        private void _OnMessageReceived(Message obj)
        {
            // Fragments can be null before any fragment exists, for example on the first rebuild;
            // in that case nothing is removed.
            var allFragments = SupportFragmentManager.Fragments;
            if (allFragments != null)
            {
                IEnumerable<ButtonWithArrowFragment> allBtnWithArrowFragments = allFragments.OfType<ButtonWithArrowFragment>();
                // Every existing button fragment is removed in a single transaction before the new
                // ones are added, so repeated rebuilds do not stack duplicate buttons.
                Android.Support.V4.App.FragmentTransaction t = SupportFragmentManager.BeginTransaction();
                foreach (ButtonWithArrowFragment btnWithArrowFrg in allBtnWithArrowFragments)
                {
                    t.Remove(btnWithArrowFrg);
                }
                t.Commit();
            }

            Plant[] allPlants = Database._.Plants.All().ToArray();
            Android.Support.V4.App.FragmentTransaction transaction = SupportFragmentManager.BeginTransaction();
            foreach (Plant p in allPlants)
            {
                // Falls back to the serial when the name is blank; for example, a Name of "  Home
                // " becomes "Home", and a Name of "  " shows the GatewaySerial instead.
                string name = p.Name.IsNullOrBlank() ? p.GatewaySerial : p.Name.Trim();
                string id = p.GatewayId;

                ButtonWithArrowFragment frg = ButtonWithArrowFragment.NewInstance(name, id);
                // Tagging each fragment with its gateway id lets that id identify the fragment
                // inside the container.
                transaction.Add(Resource.Id.choosePlantActivity_brandContainer, frg, id);
            }
            transaction.Commit();
        }

        private static class IntentKeys
        {
            public const string FromLogin = "fromLogin";
        }
    }
}
