/*
 * Runs a multi-step Wi-Fi configuration wizard as an Android activity, showing each step as a
 * fragment picked by the runtime type of the step's model. The wizard object lives in the static
 * WiFiConfigWizard.Current rather than in the activity; the activity subscribes to its events only
 * between OnStart and OnStop. Each step change is posted through a pause-aware handler to
 * _LoadStep, which swaps the tagged fragment in the content container. On finish or abort the
 * activity clears WiFiConfigWizard.Current and decides where the user goes next. StartMe is the
 * entry point and creates the wizard when none exists.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using QuanoLin.Mobile.Core.Broker;
using QuanoLin.Mobile.Core.Services;
using QuanoLin.Mobile.Infrastructure;
using BrineNex.Mobile.WiFiConfiguration;
using BrineNex.Mobile.WiFiConfiguration.Wizards;
using UtilsLite.Droid;
using UtilsLite.Patterns.Mvvm;
using UtilsLite.Wizards;
using Wizard = UtilsLite.Wizards.Wizard;
using static QuanoLin.Mobile.Infrastructure.MapsFragment;
using System.Threading.Tasks;
using System.Threading;
using Android.Content;
using QuanoLin.Mobile.Communications.Proxies;
using UtilsLite.Patterns;
using UtilsLite;
using BrineNex.Common.Communications.Models;
using UtilsLite.Diagnostics;
using System;
using System.Collections.Generic;
using Android.Support.V4.App;
using System.Linq;
using QuanoLin.Mobile.Bridge.WiFiConfiguration;
using QuanoLin.Mobile.Entities;
using UtilsLite.Threading;

namespace QuanoLin.Mobile.NewWiFiConfiguration
{
    [Activity(Theme = "@style/Theme.DefaultWithoutSplash", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class WifiConfigWizardActivity
        : QuanoLin.Mobile.Infrastructure.FragmentActivityBase,
        ISsidClickHandler, 
        ViewTreeObserver.IOnGlobalLayoutListener,
        IKeyboardVisibilityChangedListener,
        IStateChangedListener
    {
        private static readonly Injectable<WiFiConfigWizardHelper> ms_wizardHelper = new Injectable<WiFiConfigWizardHelper>();

        public static LazyInjectable<MyActivityManager> TheActivityManager = new LazyInjectable<MyActivityManager>();

        public static class MessageWhat
        {
            public const int LoadStep = 2;
        }

        private static class IntentKeys
        {
            public const string CallerType = "Caller";
        }

        #region Fields.

        private const string k_stepTag = "1E1904E7-046D-4CCA-AE80-9CDA512C3965";
        /// <summary>
        /// Maps each step model type to a factory for its fragment; _LoadStep looks up the current
        /// step's model type here, so every step the wizard can reach must be registered, and
        /// Dictionary.Add throws if the same model type is registered twice.
        /// </summary>
        private readonly Dictionary<Type, Func<IWizStepFragment>> m_stepFactories = new Dictionary<Type, Func<IWizStepFragment>>();
        /// <summary>
        /// Created in OnCreate before the early Finish, so OnPause and OnResume can always use it;
        /// it carries the LoadStep message from _Handle_Wizard_StepChanged to _HandleMessage.
        /// </summary>
        private PauseHandlerDelegate m_pauseHandler;
        /// <summary>
        /// Stays null when OnCreate finishes early because no wizard exists.
        /// </summary>
        private KeyboardVisibilityDetector<WifiConfigWizardActivity> m_detector;
        private CancellationTokenSource m_cancellationTokenSource;

        public readonly Injectable<IBrokerChannelDialer> BrokerChannelDialer = new Injectable<IBrokerChannelDialer>();
        public readonly Injectable<FakeWiFiConfigProvider> FakeWiFiConfigProvider = new Injectable<FakeWiFiConfigProvider>();
        public readonly Injectable<IWiFiManager> WiFiManager = new Injectable<IWiFiManager>();
        public readonly Injectable<IWiFiConfigManager> WiFiConfigManager = new Injectable<IWiFiConfigManager>();
        public readonly Injectable<IGwRegistrationProxyAdapter> GwRegistrationProxy = new Injectable<IGwRegistrationProxyAdapter>();
        public readonly Injectable<IMobileAppProxy> MobileAppProxy = new Injectable<IMobileAppProxy>();
        public readonly Injectable<Entities.Repos.IDatabase> Database = new Injectable<Entities.Repos.IDatabase>();
        public readonly Injectable<IAuthService> AuthService = new Injectable<IAuthService>();
        #endregion

        #region Properties.

        protected override bool _RequiresAuthentication
        {
            get
            {
                return false;
            }
        }
        #endregion

        #region Constructors.
        /// <summary>
        /// Registers twelve step model types, one fragment factory each; adding a new step to the
        /// wizard needs a matching line here or the precondition in _LoadStep fails.
        /// </summary>
        public WifiConfigWizardActivity()
        {
            _Register<SearchWiFiAccessPointStep.StepModel>(() => new SearchWiFiAccessPointStepFragment());
            _Register<ChooseWiFiNetworkStep.StepModel>(() => new ChooseWifiNetworkStepFragment());
            _Register<ConfigureWiFiNetworkStep.StepModel>(() => new ConfigureWiFiNetworkStepFragment());
            _Register<EnterPlantDataStep.StepModel>(() => new EnterPlantDataStepFragment());
            _Register<ConfirmAssociationBetweenFinalUserAndGatewayStep.StepModel>(() => new ConfirmAssociationBetweenFinalUserAndGatewayStepFragment());
            _Register<DiferAssociationBetweenFinalUserAndGatewayStep.StepModel>(() => new DiferAssociationBetweenFinalUserAndGatewayStepFragment());
            _Register<GatewayRegistrationStep.StepModel>(() => new GatewayRegistrationStepFragment());
            _Register<NotInListStep.StepModel>(() => new NotInListStepFragment());
            _Register<AskWiFiScanRuntimePermissionsStep.StepModel>(() => new AskWiFiScanRuntimePermissionsStepFragment());
            _Register<ConnectAndroidPhoneToWiFiAccessPointStep.StepModel>(() => new ConnectAndroidPhoneToWiFiAccessPointStepFragment());
            _Register<ConfirmPlantGpsCoordsStep.StepModel>(() => new ConfirmPlantGpsCoordsStepFragment());
            _Register<EnterPlantGpsCoordsStep.StepModel>(() => new EnterPlantGpsCoordsStepFragment());
        }
        #endregion
        void _Register<TModel>(Func<IWizStepFragment<TModel>> factory)
            where TModel : WizStepModel, new()
        {
            m_stepFactories.Add(typeof(TModel), factory);
        }

        /// <summary>
        /// Compares the caller's full type name, stored by StartMe under IntentKeys.CallerType,
        /// with the given activity type; a missing extra yields null and so false.
        /// </summary>
        bool _IsCalledBy<TActivity>() where TActivity : Activity
        {
            var callerType = Intent.GetStringExtra(IntentKeys.CallerType);
            return typeof(TActivity).FullName == callerType;
        }
        /// <summary>
        /// Works in two separate transactions: the first removes the fragment tagged k_stepTag, the
        /// second adds the fragment for the current step under the same tag. With no wizard nothing
        /// changes, and with no current step the old fragment is removed and the container is left
        /// empty.
        /// </summary>
        void _LoadStep()
        {
            var wizard = WiFiConfigWizard.Current;
            if (wizard == null)
                return;

            var trans = SupportFragmentManager.BeginTransaction();

            var oldFrag = SupportFragmentManager.FindFragmentByTag(k_stepTag);
            if (oldFrag != null)
                trans.Remove(oldFrag);

            trans.Commit();

            var step = wizard.CurrentStep;
            if (step != null)
            {
                var modelType = step.Model.GetType();
                // The step's model type must have a factory in m_stepFactories, otherwise the
                // lookup below would throw.
                Check.That<PreCondition>()
                    .WithId("170407123530")
                    .IsTrue(m_stepFactories.ContainsKey(modelType));

                var factory = m_stepFactories[modelType];
                trans = SupportFragmentManager.BeginTransaction();

                // Each load builds a new fragment from the factory; the title is chosen from that
                // fragment's IsProductRegistrationStep flag, not from the step model.
                var fragmentStep = factory();

                if (fragmentStep.IsProductRegistrationStep)
                    _SetTitle(Resources.GetString(Resource.String.hCerrarNew));
                else
                    _SetTitle(Resources.GetString(Resource.String.hConfigWiFi));

                // The tag lets OnStart and the next _LoadStep find this fragment again.
                trans.Add(Resource.Id.content_wizard, fragmentStep.TheFragment, k_stepTag);
                trans.Commit();
            }
        }

        void _SetTitle(string title)
        {
            FindViewById<TextView>(Resource.Id.txtHeader).Text = title;
        }

        #region Overrides

        /// <summary>
        /// When no wizard exists the activity finishes at once, so the layout, back button and
        /// keyboard detector are only set up while a wizard is present.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // The returned task is not awaited, so OnCreate continues while the country cache gets
            // ready.
            Singleton<CountryCache>.Instance.EnsureReadyAsync();

            m_pauseHandler = new PauseHandlerDelegate(_HandleMessage);

            if (WiFiConfigWizard.Current == null)
            {
                Finish();
                return;
            }

            SetContentView(Resource.Layout.activity_wifi_config);
            var btnBack = FindViewById<ImageView>(Resource.Id.btn_back);

            btnBack.Click += (o, e) => OnBackPressed();

            m_detector = KeyboardVisibilityDetector.Create(this, 200);
        }

        #region Proto analytics.

        /// <summary>
        /// Only the LoadStep message is acted on; any other What value is ignored.
        /// </summary>
        void _HandleMessage(Message obj)
        {
            if (obj.What == MessageWhat.LoadStep)
            {
               _LoadStep();
            }
        }

        async void _FetchMobileDebugPropsLoopAsync(CancellationToken token)
        {
            try
            {
                while (!token.IsCancellationRequested)
                {
                    await _FetchMobileDebugProps(token).ConfigureAwait(false);
                    await Task.Delay(3000, token).ConfigureAwait(false);
                }
            }
            catch (TaskCanceledException)
            {
            }
            catch (Exception ex)
            {
                ExceptionManager.Manage(ex);
            }
        }

        async Task _FetchMobileDebugProps(CancellationToken token)
        {
            Logger.WriteInfo("FETCHING MOBILE DEBUG PROPS");

            ProxyResult<MobileDebugPropertiesDTO> result;
            try
            {
                result = await MobileAppProxy.Value.MobileDebugProperties(token); ;
            }
            catch (InternetUnreachableException)
            {
                return;
            }
            if (result.Success)
            {
                var dto = result.Result;

                var fakeMan = WiFiManager.Value as IFakeWiFiManager;
                if (fakeMan != null)
                {
                    fakeMan.GatewayMacAddressRetrieved = dto.GatewayMacRetrieved;
                    fakeMan.AccessPointFound = dto.AccessPointFound;
                    fakeMan.ConnectionToAccessPointSucceeded = dto.ConnectionToAccessPointSucceeded;
                }

                var fakeCfgMan = WiFiConfigManager.Value as IFakeWiFiConfigManager;
                if (fakeCfgMan != null)
                {
                    switch ((dto.DownloadedWiFiConfig ?? string.Empty).ToLower())
                    {
                        case "rem2":
                            fakeCfgMan.MockConfig = FakeWiFiConfigProvider.Value.Rem2();
                            fakeCfgMan.DownloadSucceeded = true;
                            break;
                        case "rem3":
                            fakeCfgMan.MockConfig = FakeWiFiConfigProvider.Value.Rem3();
                            fakeCfgMan.DownloadSucceeded = true;
                            break;
                        default:
                            fakeCfgMan.DownloadSucceeded = false;
                            break;
                    }
                }

                var fakeProxy = GwRegistrationProxy.Value as MockGwRegistrationProxyAdapter;
                if (fakeProxy != null)
                {
                    fakeProxy.Succeeded = dto.GatewayRegistrationSucceeded;
                }
            }
        }
        #endregion

        /// <summary>
        /// Pauses the broker channel dialer while the wizard is visible; OnStop sets it back.
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();

            BrokerChannelDialer.Value.Pause = true;

            var wizard = WiFiConfigWizard.Current;
            if (wizard != null)
            {
                // A rewind requested from elsewhere is handled once: the flag is cleared before
                // Rewind so a later start does not rewind again.
                if (WiFiConfigWizard.RewindRequired)
                {
                    WiFiConfigWizard.RewindRequired = false;
                    wizard.Rewind();
                }
                // A fragment that is already in the container, for example one the fragment
                // manager kept across recreation, is checked against the wizard's current or start
                // step model and reloaded if it holds a different model. When no tagged fragment
                // is present, this method does not call _LoadStep itself.
                var wizardFragment = SupportFragmentManager.FindFragmentByTag(k_stepTag) as IWizStepFragment;

                if (wizardFragment != null)
                {
                    var model = wizard.CurrentOrStartStep.Model;
                    if (!wizardFragment.HasModel(model))
                    {
                        _LoadStep();
                    }
                }
                // These subscriptions are paired with the removals in OnStop; subscribing here
                // without that removal would add a second copy of each handler on every restart.
                wizard.StepChanged += _Handle_Wizard_StepChanged;
                wizard.Finished += _Handle_Wizard_Finished;
                wizard.Aborted += _Handle_Wizard_Aborted;
                wizard.BeforeLeavingStep += _Handle_Wizard_BeforeLeavingStep;
                wizard.Start();
            }
        }

        /// <summary>
        /// Removes exactly the handlers added in OnStart, so a stopped activity no longer reacts to
        /// wizard events.
        /// </summary>
        protected override void OnStop()
        {
            base.OnStop();

            BrokerChannelDialer.Value.Pause = false;

            var wizard = WiFiConfigWizard.Current;
            if (wizard != null)
            {
                wizard.StepChanged -= _Handle_Wizard_StepChanged;
                wizard.Finished -= _Handle_Wizard_Finished;
                wizard.Aborted -= _Handle_Wizard_Aborted;
                wizard.BeforeLeavingStep -= _Handle_Wizard_BeforeLeavingStep;
            }
        }

        /// <summary>
        /// Resuming the pause handler lets LoadStep messages posted while paused reach
        /// _HandleMessage.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();
            m_pauseHandler.Resume();
        }

        protected override void OnPause()
        {
            base.OnPause();
            m_pauseHandler.Pause();
        }

        /// <summary>
        /// Without a wizard this falls back to the default back behaviour. Otherwise the Back
        /// command is evaluated first so Enabled is current. If it is enabled, the wizard steps
        /// back; if not, the user is asked to confirm leaving.
        /// </summary>
        public override void OnBackPressed()
        {
            var wizard = WiFiConfigWizard.Current;
            if (wizard == null)
            {
                base.OnBackPressed();
                return;
            }

            wizard.Back.Evaluate();
            if (wizard.Back.Enabled)
            {
                wizard.Back.Execute();
            }
            else
            {
                MessageBox.ShowConfirm(
                    this,
                    Resources.GetString(Resource.String.MENSAJE_0011),
                    () =>
                    {
                        wizard.Abort();
                        WiFiConfigWizard.Current = null;
                        base.OnBackPressed();
                    },
                    null);
            }
        }
        #endregion

        void _Handle_Wizard_BeforeLeavingStep(object sender, EventArgs<IWizStep> e)
        {
        }

        /// <summary>
        /// Posts a message rather than calling _LoadStep directly, so the fragment change goes
        /// through m_pauseHandler, which OnPause pauses and OnResume resumes.
        /// </summary>
        void _Handle_Wizard_StepChanged(object sender, EventArgs<eWizDirection> e)
        {
            var msg = m_pauseHandler.ObtainMessage(MessageWhat.LoadStep);
            m_pauseHandler.SendMessage(msg);
        }

        /// <summary>
        /// Clears the shared wizard first, then picks where to go. When started from
        /// CommunicationErrorActivity or ChoosePlantActivity, it only finishes, which returns to
        /// that caller. Otherwise it goes to login when there is no stored login or the latest one
        /// is not remembered. With a remembered login it signs out and goes to login if no plants
        /// are stored, or relaunches the app as root if at least one plant exists.
        /// </summary>
        async void _Handle_Wizard_Aborted(object sender, EventArgs<IWizStep> e)
        {
            WiFiConfigWizard.Current = null;

            if (_IsCalledBy<CommunicationErrorActivity>())
            {
                Finish();
                return;
            }

            if (_IsCalledBy<ChoosePlantActivity>())
            {
                Finish();
                return;
            }
            
            var login = Database.Value.Logins.TryGetMostRecent();
            if (login == null || !login.RememberMe())
            {
                _BackToLogin();
                Finish();
                return;
            }
            
            var plants = Database.Value.Plants.All();
            if (plants.Count == 0)
            {
                await AuthService.Value.SignOut(false);
                _BackToLogin();
            }
            else
            {
                AppLauncherActivity.StartAsRoot(this, true);
            }
            Finish();
        }

        /// <summary>
        /// Uses the first collected step model that carries a gateway serial and opens the app on
        /// the plant with that serial when one is stored. When no such model or plant exists, it
        /// only clears the wizard and finishes.
        /// </summary>
        void _Handle_Wizard_Finished(object sender, EventArgs<IList<WizStepModel>> e)
        {
            var model = e.Value.OfType<IWizStepModelWithSerial>().FirstOrDefault();
            if (model != null)
            {
                var serial = model.GatewaySerial;
                var plant = Database.Value.Plants.TryGetBySerial((string)serial);
                if (plant != null)
                {
                    AppLauncherActivity.StartAsRoot(this, plant.GatewayId);
                }
            }

            WiFiConfigWizard.Current = null;
            Finish();
        }

        /// <summary>
        /// Passes the click on only when the fragment in the wizard container implements
        /// ISsidClickHandler; otherwise the click is dropped.
        /// </summary>
        public void OnSsidClick(string ssid)
        {
            var handler = SupportFragmentManager.FindFragmentById(Resource.Id.content_wizard) as ISsidClickHandler;
            if (handler != null)
                handler.OnSsidClick(ssid);
        }

        /// <summary>
        /// Runs on the UI thread. An existing wizard is kept, so a wizard already in progress is
        /// shown again instead of starting over.
        /// </summary>
        public static void StartMe(Context context)
        {
            Check.That<PreCondition>()
                .WithId("170424140217")
                .IsNotNull(context);

            DroidUIThread.Run(() =>
            {
                if (WiFiConfigWizard.Current == null)
                {
                    WiFiConfigWizard.Create(() => ms_wizardHelper.Value.CreateContext());
                }

                var intent = new Intent(context, typeof(WifiConfigWizardActivity));
                intent.SetFlags(ActivityFlags.SingleTop);
                // A context that is not an Activity needs NewTask to start an activity.
                if (!(context is Activity))
                {
                    intent.SetFlags(ActivityFlags.NewTask);
                }
                // Records the caller's full type name so _Handle_Wizard_Aborted can tell, through
                // _IsCalledBy, which screen started the wizard.
                intent.PutExtra(IntentKeys.CallerType, context.GetType().FullName);
                // Starts from the activity the manager reports as current when there is one,
                // otherwise from the given context.
                var realContext = (Context)TheActivityManager.Value.CurrentActivity ?? context;
                realContext.StartActivity(intent);
                return;
            });
        }

        public void OnGlobalLayout()
        {
            m_detector.OnGlobalLayout();
        }

        /// <summary>
        /// Forwards the change only to a fragment in the wizard container that implements
        /// IKeyboardVisibilityChangedListener.
        /// </summary>
        public void OnKeyboardVisibilityChanged(bool visible)
        {
            var listener = SupportFragmentManager.FindFragmentById(Resource.Id.content_wizard) as IKeyboardVisibilityChangedListener;
            if (listener != null)
                listener.OnKeyboardVisibilityChanged(visible);
        }

        /// <summary>
        /// Copies the location fields of the new state into the step model, but only while the
        /// wizard's current step is EnterPlantGpsCoordsStep; in every other case the state is
        /// ignored.
        /// </summary>
        void IStateChangedListener.OnChanged(MyState state)
        {
            var wizard = WiFiConfigWizard.Current;
            if (wizard == null)
                return;

            var step = wizard.CurrentStep as EnterPlantGpsCoordsStep;
            if (step == null)
                return;

            var model = step.Model;
            model.Longitude.Value = state.Longitude;
            model.Latitude.Value = state.Latitude;
            model.Country.Value = state.Country;
            model.Admin1.Value = state.Admin1;
            model.Admin2.Value = state.Admin2;
            model.City.Value = state.City;
            model.PostalCode.Value = state.PostalCode;
            model.Street.Value = state.Street;
        }
    }
}
