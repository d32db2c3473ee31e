using System;
using Android.OS;
using Android.Runtime;
using Android.Views;
using UtilsLite.Extensions;
using QuanoLin.Mobile.Communications.Infrastructure;
using Android.Content;
using Android.Support.V4.App;
using UtilsLite.Diagnostics;
using UtilsLite.Droid;
using UtilsLite.Patterns;

namespace QuanoLin.Mobile.Infrastructure
{
	/// <summary>
	/// Page Fragment Base
	/// </summary>
	public abstract class PageFragmentBase<TState> : PageFragmentBase where TState : class, new()
    {
        /// <summary>
        /// My inner state
        /// </summary>
        private readonly RestorableState<TState> m_state;

        /// <summary>
        /// Initializes a new instance of the PageFragmentBase class
        /// </summary>
        protected PageFragmentBase()
        {
            string myKey = GetType().FullName;
            m_state = new RestorableState<TState>(myKey);
        }

        /// <summary>
        /// Called when the screen is created.
        /// </summary>
        public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            m_state.Load(savedInstanceState);

            // Call base
            return base.OnCreateView(inflater, container, savedInstanceState);
        }

        /// <summary>
        /// Called when before the screen is destroyed.
        /// </summary>
        public override void OnSaveInstanceState (Bundle outState)
        {
            base.OnSaveInstanceState (outState);
            m_state.Save(outState);
        }

        /// <summary>
        /// Gets the inner state
        /// </summary>
        protected TState _State {
            get { return m_state.Value; }
        }
    }

    /// <summary>
    /// Page Fragment
    /// </summary>
    public abstract class PageFragmentBase : FragmentBase, IFragmentLifecycle 
    {
        private class MyState
        {
            public bool FragmentStarted { get; set; }
        }

        private readonly RestorableState<MyState> m_state = new RestorableState<MyState>("160517075755");

        /// <summary>
        /// The logger
        /// </summary>
        private static readonly LoggerProxy ms_logger = new LoggerProxy(typeof(PageFragmentBase));

        /// <summary>
        /// My view container
        /// </summary>
        private View m_rootView;

        /// <summary>
        /// Checks if there is an Internet connection
        /// </summary>
        public readonly Injectable<IConnectivityChecker> ConnectivityChecker = new Injectable<IConnectivityChecker>();

        /// <summary>
        /// Initializes a new instance of the PageFragmentBase class
        /// </summary>
        protected PageFragmentBase() { }

        /// <summary>
        /// Stop Screen
        /// </summary>
        public void OnStopFragment()
        {
            m_state.Value.FragmentStarted = false;

            // Log
            ms_logger.WriteDebug("+++ STOP {0}".FormatMe(GetType().FullName));

            // Do stop
            _DoStopFragment();
        }

        /// <summary>
        /// Start Screen
        /// </summary>
        public void OnStartFragment(Bundle bundle, bool swipeOccurred)
        {
            if (!m_state.Value.FragmentStarted) {
                m_state.Value.FragmentStarted = true;
                
                // Log
                ms_logger.WriteDebug("+++ START {0}".FormatMe(GetType().FullName));

                // Do Start

                _DoStartFragment(bundle ?? new Bundle(), swipeOccurred);
            }
        }

        /// <summary>
        /// Gets or sets my view container
        /// </summary>
        public View RootView {
            get { return m_rootView; }
            set {
                Check.That<PreCondition>().WithId("160509112718")
                    .IsNotNull(value);

                m_rootView = value;
            }
        }

        /// <summary>
        /// Handles OnSaveInstanceState 
        /// </summary>
        public override void OnSaveInstanceState (Bundle outState)
        {
            base.OnSaveInstanceState (outState);
            m_state.Save(outState);
        }

        /// <summary>
        /// Called when the Fragment is visible for interaction
        /// </summary>
        public override void OnResume ()
        {
            base.OnResume ();

            IPagerActivity pagerActivity = Activity as IPagerActivity;
            if (pagerActivity != null) {
                pagerActivity.CurrentPageChanged += _Handle_PagerActivity_CurrentPageChanged;

                // Start page
                if (pagerActivity.CurrentPage() == this) {
                    Bundle bundle = pagerActivity.ExtrasFor(this);
                    OnStartFragment(bundle, false);
                }
            }
        }

        /// <summary>
        /// Called when the Fragment is no longer resumed
        /// </summary>
        public override void OnPause ()
        {
            base.OnPause ();
            OnStopFragment();

            IPagerActivity pagerActivity = Activity as IPagerActivity;
            if (pagerActivity != null) {
                pagerActivity.CurrentPageChanged -= _Handle_PagerActivity_CurrentPageChanged;
            }
        }

        /// <summary>
        /// Handles screen creation
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            m_state.Load(savedInstanceState);

            if (!AppState.AuthToken.Authenticated) {
                Logger.WriteWarning("App was killed by Android");
                return inflater.Inflate(Resource.Layout.Blank, container, false);
            }

            // Call Inheritor
            RootView = _DoCreateView(inflater, container, savedInstanceState);
            return RootView;
        }

        /// <summary>
        /// Handles center page Changed
        /// </summary>
        private void _Handle_PagerActivity_CurrentPageChanged(object sender, UtilsLite.EventArgs<Fragment> e)
        {
            if (e.Value != this) {
                OnStopFragment();
            }
        }

        /// <summary>
        /// Do start screen
        /// </summary>
        protected abstract void _DoStartFragment(Bundle bundle, bool swipeOccurred);

        /// <summary>
        /// Do stop screen
        /// </summary>
        protected abstract void _DoStopFragment();

        /// <summary>
        /// Do Create Screen
        /// </summary>
        protected abstract View _DoCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState);

        /// <summary>
        /// Find View by resource Id
        /// </summary>
        public TView FindViewById<TView>(int resourceId) where TView : View
        {
            Check.That<PreCondition>().WithId("160509110931")
                .IsNotNull(m_rootView);
            return m_rootView.FindViewById<TView>(resourceId);
        }

        /// <summary>
        /// Starts the activity for result.
        /// </summary>
        protected void _StartActivityForResult<TActivity>(Action<Android.App.Result, Intent, Android.App.Activity> action) where TActivity : Android.App.Activity
        {
            Activity.MyStartActivityForResult<TActivity>(action);
        }

        /// <summary>
        /// Starts the activity for result.
        /// </summary>
        protected void _StartActivityForResult(Intent intent, Action<Android.App.Result, Intent, Android.App.Activity> action)
        {
            Activity.MyStartActivityForResult(intent, action);
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="T:QuanoLin.Mobile.Infrastructure.PageFragmentBase"/> supports reload data.
        /// </summary>
        public virtual bool SupportsReloadData { get { return false; } }

        /// <summary>
        /// Gets the page title
        /// </summary>
        public virtual string PageTitle { get { return string.Empty; } }

        /// <summary>
        /// Adds the fragment safely by removing existing placeholders
        /// </summary>
        protected TFrag _SafeAddFragment<TFrag>(TFrag newFragment, string tag,
                                                FragmentTransaction transaction,int containerViewId,
                                                Action<TFrag> cleanupAction = null) where TFrag : Fragment {
            Check.That<PreCondition>().WithId("160511181021")
                .IsNotNull(newFragment)
                .WithId("160511181042")
                .IsNotNullOrEmpty(tag, trim: true)
                .WithId("160511181058").IsNotNull(transaction);

            TFrag existing = (TFrag)SupportFragmentManager.FindFragmentByTag(tag);
            if (existing != null)
                transaction.Remove(existing);

            transaction.Add(containerViewId, newFragment, tag);
            if (existing != null && cleanupAction != null)
                cleanupAction(existing);

            return newFragment;
        }
    }
}
