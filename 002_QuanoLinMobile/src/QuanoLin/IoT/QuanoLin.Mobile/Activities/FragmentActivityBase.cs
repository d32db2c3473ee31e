/*
 * Common base for fragment activities: services injected from outside are exposed as properties,
 * and the lifecycle methods wire them up. OnCreate sends the user back to the launcher and
 * finishes the activity when it requires authentication and the app state holds no authenticated
 * token. OnStart subscribes to broker channel events, registers with the activity manager and
 * installs this activity's permission and analytics services as the current ones; OnStop removes
 * the subscriptions and the registration again. Broker events run the virtual hooks on the UI
 * thread. The generic subclass adds a per-activity state object that is loaded in OnCreate and
 * saved in OnSaveInstanceState.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Content.PM;

using BrineNex.Common.Communications.Broker;

using QuanoLin.Mobile.Communications.Infrastructure;
using QuanoLin.Mobile.Core;
using QuanoLin.Mobile.Core.Analitics;
using QuanoLin.Mobile.Core.Broker;
using QuanoLin.Mobile.Core.Configuration;
using QuanoLin.Mobile.Presentation.Styles;

using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Droid;
using UtilsLite.Droid.RuntimePermissions;
using UtilsLite.Extensions;
using UtilsLite.Patterns;

using Android.Support.V4.App;

namespace QuanoLin.Mobile.Infrastructure
{
    public class FragmentActivityBase : FragmentActivity
    {
        /// <summary>
        /// The public Injectable fields are filled from outside, and the matching properties only
        /// return their Ref. OnCreate reads AppState, and OnStart reads BrokerChannel and
        /// ActivityManager, so these must hold values before the lifecycle reaches those methods.
        /// </summary>
        public readonly Injectable<IMessageBox> InjectMessageBox = new Injectable<IMessageBox>();
        public readonly Injectable<ReadOnlyAppState> InjectAppState = new Injectable<ReadOnlyAppState>();
        public readonly Injectable<MyActivityManager> InjectActivityManager = new Injectable<MyActivityManager>();
        public readonly Injectable<IAppSettings> InjectAppSettings = new Injectable<IAppSettings>();
        public readonly Injectable<IBrokerChannel> InjectBrokerChannel = new Injectable<IBrokerChannel>();
        public readonly Injectable<IFontManager> InjectFontManager = new Injectable<IFontManager>();
        public readonly Injectable<IStyleSheet> InjectStyleSheet = new Injectable<IStyleSheet>();
        public readonly Injectable<IConnectivityChecker> InjectConnectivityChecker = new Injectable<IConnectivityChecker>();

        public FragmentActivityBase()
        {
            m_logger = new LoggerProxy(this);
            m_exceptionManager = new ExceptionManagerProxy(GetType());
            m_codePerformanceLogger = new CodePerformanceLoggerProxy(GetType());
        }

        public IMessageBox MessageBox
        {
            get
            {
                return InjectMessageBox.Ref;
            }
        }

        public ReadOnlyAppState AppState
        {
            get
            {
                return InjectAppState.Ref;
            }
        }

        public MyActivityManager ActivityManager
        {
            get
            {
                return InjectActivityManager.Ref;
            }
        }

        public IAppSettings AppSettings
        {
            get
            {
                return InjectAppSettings.Ref;
            }
        }

        public IBrokerChannel BrokerChannel
        {
            get
            {
                return InjectBrokerChannel.Ref;
            }
        }

        public IFontManager FontManager
        {
            get
            {
                return InjectFontManager.Ref;
            }
        }

        public IStyleSheet StyleSheet
        {
            get
            {
                return InjectStyleSheet.Ref;
            }
        }

        public IConnectivityChecker ConnectivityChecker
        {
            get
            {
                return InjectConnectivityChecker.Ref;
            }
        }

        protected void _BackToLogin()
        {
            LoginActivity.StartAsRoot(this);
        }

        /// <summary>
        /// Runs on the UI thread for each broker message received between OnStart and OnStop; empty
        /// unless a subclass overrides it.
        /// </summary>
        protected virtual void _OnMessageReceived(BrokerMessage message)
        {
        }

        /// <summary>
        /// Runs on the UI thread when the broker channel connects or disconnects, but only while
        /// the activity is started; empty by default.
        /// </summary>
        protected virtual void _OnChannelStateChanged(bool connected)
        {
        }
    
        /// <summary>
        /// The helper maps the transition to a pair of animation resources; Item1 is passed as the
        /// enter animation and Item2 as the exit animation.
        /// </summary>
        protected void _OverridePendingTransition(eTransition transition)
        {
            var item = TransitionHelper.GetAnimationTuple(transition);
            this.OverridePendingTransition(item.Item1, item.Item2);
        }

        /// <summary>
        /// Results come back through OnActivityResult below, which passes every result to
        /// ActivityResultHandlerRegistry along with this activity.
        /// </summary>
        protected void _StartActivityForResult<TActivity>(Action<Result, Intent, Activity> action) where TActivity : Activity
        {
            ActivityHelper.MyStartActivityForResult<TActivity>(this, action);
        }

        protected void _StartActivityForResult(Intent intent, Action<Result, Intent, Activity> action)
        {
            ActivityHelper.MyStartActivityForResult(this, intent, action);
        }

        private void _Handle_BrokerChannel_ChannelStateChanged(object sender, EventArgs<bool> e)
        {
            // Moves the hook onto the UI thread when the event arrives on another thread, so
            // overrides can update views directly.
            ActivityHelper.RunOnUiThreadIfRequired(this, () => _OnChannelStateChanged(e.Value));
        }

        private void _Handle_BrokerChannel_MessageReceived(object sender, EventArgs<BrokerMessage> e)
        {
            ActivityHelper.RunOnUiThreadIfRequired(this, () => _OnMessageReceived(e.Value));
        }

        public LoggerProxy Logger
        {
            get
            {
                return m_logger;
            }
        }

        public ExceptionManagerProxy ExceptionManager
        {
            get
            {
                return m_exceptionManager;
            }
        }

        public CodePerformanceLoggerProxy CodePerformanceLogger
        {
            get
            {
                return m_codePerformanceLogger;
            }
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            // The base implementation is not called; the registry gets every request code, and
            // results it does not handle are dropped.
            ActivityResultHandlerRegistry.TryHandle(requestCode, resultCode, data, this);
        }

        /// <summary>
        /// Activities that must open without a login override this to return false, so OnCreate
        /// does not redirect them.
        /// </summary>
        protected virtual bool _RequiresAuthentication
        {
            get
            {
                return true;
            }
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // A new analytics instance is made on each create; OnStart installs it as the global
            // analytics service.
            m_firebaseAnalitycs = new FirebaseAnalitycsImpl(this);

            // Requesting a window feature only works before any SetContentView. Subclasses call
            // base.OnCreate before inflating their layout, as NumericUpDownPopupActivity does, so
            // this call always comes first.
            base.RequestWindowFeature(Android.Views.WindowFeatures.NoTitle);
            // With no authenticated token the process was recreated without a login, so the
            // launcher is restarted as root and this activity finishes. OnCreate still returns
            // normally, so subclass code after base.OnCreate keeps running.
            if (_RequiresAuthentication && (!AppState.AuthToken.Authenticated))
            {
                Logger.WriteWarning("App was killed by Android");

                AppLauncherActivity.StartAsRoot(this, false);
                this.Finish();
            }
        }

        protected override void OnStop()
        { 
            base.OnStop();
            // Removing the same handlers added in OnStart means a stopped activity gets no more
            // broker callbacks.
            BrokerChannel.MessageReceived -= _Handle_BrokerChannel_MessageReceived;
            BrokerChannel.ChannelStateChanged -= _Handle_BrokerChannel_ChannelStateChanged;

            // Paired with NotifyStarted in OnStart, so the manager sees each start and stop of
            // this activity.
            ActivityManager.NotifyStopped(this);
        }

        protected override void OnStart()
        {
            base.OnStart();
            BrokerChannel.MessageReceived += _Handle_BrokerChannel_MessageReceived;
            BrokerChannel.ChannelStateChanged += _Handle_BrokerChannel_ChannelStateChanged;

            ActivityManager.NotifyStarted(this);
            // The permission service is bound to whichever activity started most recently, and
            // OnRequestPermissionsResult forwards results to that instance.
            RuntimePermissionsService.Current = new RuntimePermissionsServiceImpl(this);
            AnalyticsService.Current = m_firebaseAnalitycs;
            RuntimePermissionsService.Current = new RuntimePermissionsServiceImpl(this);
        }

        /// <summary>
        /// Replaces any fragment that has the same tag within the caller's transaction: the old
        /// fragment is removed, the new one is added to containerViewId, and cleanupAction then
        /// runs on the old instance. Nothing here commits the transaction; the caller must do that.
        /// </summary>
        protected TFrag _SafeAddFragment<TFrag>(TFrag newFragment, string tag, Android.Support.V4.App.FragmentTransaction transaction, int containerViewId, Action<TFrag> cleanupAction = null) where TFrag : Android.Support.V4.App.Fragment
        {
            Check.That<PreCondition>().WithId("160511181021").IsNotNull(newFragment).WithId("160511181042").IsNotNullOrEmpty(tag, true).WithId("160511181058").IsNotNull(transaction);

            // The cast assumes that any fragment found under this tag is a TFrag; a fragment of
            // another type throws InvalidCastException.
            var oldFragment = (TFrag)SupportFragmentManager.FindFragmentByTag(tag);

            if (oldFragment != null)
            {
                transaction.Remove(oldFragment);
            }

            transaction.Add(containerViewId, newFragment, tag);
            if (oldFragment != null && cleanupAction != null)
            {
                // Cleanup runs only when an old fragment existed. It runs after the removal is
                // queued but before the caller commits the transaction.
                cleanupAction(oldFragment);
            }
            return newFragment;
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
            // Forwards to the service instance most recently installed by OnStart.
            RuntimePermissionsService.Current.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }
        
        private const string k_loginActivity = "LoginActivity";

        private readonly LoggerProxy m_logger;
        private readonly ExceptionManagerProxy m_exceptionManager;
        private readonly CodePerformanceLoggerProxy m_codePerformanceLogger;
        private FirebaseAnalitycsImpl m_firebaseAnalitycs;
    }

    public class FragmentActivityBase<TState> : FragmentActivityBase where TState : class, new()
    {
        public FragmentActivityBase()
        {
            // The state is keyed by the activity's full type name, so each activity class gets its
            // own slot in the bundle.
            m_state = new RestorableState<TState>(GetType().FullName);
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // Load runs after base.OnCreate, so the authentication redirect happens first. On a
            // first launch Android passes a null bundle.
            m_state.Load(bundle);
        }

        protected override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            // Written into the bundle that Android hands back to OnCreate when the activity is
            // recreated.
            m_state.Save(outState);
        }

        protected TState _State
        {
            get
            {
                return m_state.Value;
            }
        }

        private readonly RestorableState<TState> m_state;
    }
}
