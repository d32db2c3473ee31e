/*
 * Runs the main screen for the current gateway. OnCreate builds a view pager: a home page chosen
 * by AppState.WheType goes at index 0, then three pages that also depend on that type. A bottom
 * bar fragment provides refresh, settings, error and info buttons, and commands from the bar or
 * from pages are passed to the current page first. Between OnStart and OnStop the activity listens
 * to the operation queue and the database, so the refresh icon, the error icon and the
 * communication error screen follow the pending operations, bus errors and plant state of the
 * current gateway. NavigateTo stores extras per page type, and ExtrasFor hands them over once when
 * that page starts. StartAsRoot opens the activity as a new task and can pass it an error page
 * intent through TempDataRegistry, which OnCreate opens after the screen is built.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V4.View;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;

using QuanoLin.Mobile;
using QuanoLin.Mobile.Core;
using QuanoLin.Mobile.Core.Configuration;
using QuanoLin.Mobile.Core.Operations;
using QuanoLin.Mobile.Core.Services;
using QuanoLin.Mobile.Entities;
using QuanoLin.Mobile.Entities.Repos;
using QuanoLin.Mobile.Infrastructure;
using QuanoLin.Mobile.Presentation.DroidViewStates;
using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Droid;
using UtilsLite.Extensions;
using UtilsLite.Patterns;

using Fragment = Android.Support.V4.App.Fragment;
using FragmentTransaction = Android.Support.V4.App.FragmentTransaction;

namespace QuanoLin.Mobile
{
    /// <summary>
    /// The screen is locked to portrait, so the activity is not recreated on rotation.
    /// </summary>
    [Activity(Theme = "@style/Theme.Default", ScreenOrientation = ScreenOrientation.Portrait)]
    public class MainActivity : FragmentActivityBase<MainActivityState>, IPagerActivity, IBarCommandHandler, IActivity, IOnCatastroficViewErrorListener
    {
        /// <summary>
        /// Names of the intent extras this activity reads. The ErrorIntent value is a
        /// TempDataRegistry handle string written by StartAsRoot.
        /// </summary>
        public class IntentKeys
        {
            public const string ErrorIntent = nameof(ErrorIntent);
        }

        /// <summary>
        /// Tag under which the bottom bar fragment is added, and under which
        /// _Handle_Pager_PageSelected finds it again.
        /// </summary>
        private const string k_bottomBarTag = "bottomBar";
        /// <summary>
        /// Extras stored by NavigateTo, keyed by page type. ExtrasFor removes an entry when it
        /// reads it, so each bundle reaches its page once. A second NavigateTo to the same type
        /// before that page starts replaces the earlier bundle.
        /// </summary>
        private readonly Dictionary<Type, Bundle> m_pageBundles = new Dictionary<Type, Bundle>();

        private MyViewPager m_pager;
        private Animation m_animSync;
        private MainBottomBarFragment m_bottomBar;
        /// <summary>
        /// Carries the delayed GDPR message to _HandleMessage. It is paused in OnPause and resumed
        /// in OnResume.
        /// </summary>
        private PauseHandlerDelegate m_pauseHandler;
        /// <summary>
        /// Guards the perf event dump in OnStart. It belongs to this instance only, unlike
        /// _State.RunOnce, which drives the first-start page setup.
        /// </summary>
        private bool m_runOnce;

        /// <summary>
        /// Dependencies reached through their _ member. WritableAppState is reset when back leaves
        /// the screen, and the other four serve the handlers below.
        /// </summary>
        public readonly Injectable<AppState> WritableAppState = new Injectable<AppState>();
        public readonly Injectable<IAsyncOperationQueue> OperationQueue = new Injectable<IAsyncOperationQueue>();
        public readonly Injectable<IDatabase> Database = new Injectable<IDatabase>();
        public readonly Injectable<IAppPaths> AppPaths = new Injectable<IAppPaths>();
        public readonly Injectable<IPlantService> PlantService = new Injectable<IPlantService>();

        #region Activity members
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            //WHEN WE ARE BACK FROM ANOTHER APP AND THE APP WAS KILLED FROM ANDROID - if is null but at the begin of this activity exist
            if (AppState.CurrentGatewayId.IsNullOrBlank())
            {
                Logger.WriteWarning("App was killed by Android");
                // Finishing here, before SetContentView, leaves every field unset. Android goes
                // straight to destruction after finish in OnCreate, so OnStart never runs on those
                // null fields.
                Finish();
                return;
            }

            // Created before any lifecycle method that posts to it. OnStart uses it to schedule
            // the GDPR prompt.
            m_pauseHandler = new PauseHandlerDelegate(_HandleMessage);

            SetContentView(Resource.Layout.MainActivity);

            m_pager = FindViewById<MyViewPager>(Resource.Id.ctrlPager);
            FindViewById(Resource.Id.centerArea).Visibility = ViewStates.Visible;

            // Create your fragments and add them to the adapter
            MyPagerAdapter.Builder pagerAdapterBuilder = new MyPagerAdapter.Builder(SupportFragmentManager);

            // Fragments are indexed in the order they are added, so the home page is always index
            // 0. OnStart relies on this when it sets _State.CurrentPage to 0 and turns on bullet
            // 0. Any WheType not listed throws, and activity creation fails.
            switch (AppState.WheType)
            {
                case eWheType.WHE_10:
                    pagerAdapterBuilder.AddFragment(() => new HomePageFragment());
                    break;
                case eWheType.eSeWhE:
                    pagerAdapterBuilder.AddFragment(() => new SeHomePageFragment());
                    break;
                case eWheType.eMedWhE:
                case eWheType.eMedWhE_SYS:
                case eWheType.eMedWhE_PDC_SYS:
                    pagerAdapterBuilder.AddFragment(() => new MedHomePageFragment());
                    break;
                case eWheType.eSlp:
                    pagerAdapterBuilder.AddFragment(() => new SlpHomePageFragment());
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            // Adds the three pages that follow home. All types share ChartsPageFragment, but eSlp
            // uses its own week programming page and the SE energy tips page.
            switch (AppState.WheType)
            {
                case eWheType.WHE_10:
                    pagerAdapterBuilder.AddFragment(() => new TimeProgramming.WeekProgPageFragment());
                    pagerAdapterBuilder.AddFragment(() => new ChartsPageFragment());
                    pagerAdapterBuilder.AddFragment(() => new EnergyTipsPageFragment());
                    break;
                case eWheType.eSeWhE:
                    pagerAdapterBuilder.AddFragment(() => new TimeProgramming.WeekProgPageFragment());
                    pagerAdapterBuilder.AddFragment(() => new ChartsPageFragment());
                    pagerAdapterBuilder.AddFragment(() => new SeEnergyTipsPageFragment());
                    break;
                case eWheType.eMedWhE:
                case eWheType.eMedWhE_SYS:
                case eWheType.eMedWhE_PDC_SYS:
                    pagerAdapterBuilder.AddFragment(() => new TimeProgramming.WeekProgPageFragment());
                    pagerAdapterBuilder.AddFragment(() => new ChartsPageFragment());
                    pagerAdapterBuilder.AddFragment(() => new MedEnergyTipsPageFragment());
                    break;
                case eWheType.eSlp:
                    pagerAdapterBuilder.AddFragment(() => new SlpTimeProgramming.SlpWeekProgPageFragment());
                    pagerAdapterBuilder.AddFragment(() => new ChartsPageFragment());
                    pagerAdapterBuilder.AddFragment(() => new SeEnergyTipsPageFragment());
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            m_pager.Adapter = pagerAdapterBuilder.Adapter;
            // Page changes go through _Handle_Pager_PageSelected, which starts the new page with
            // its stored extras.
            m_pager.PageSelected += _Handle_Pager_PageSelected;

            FragmentTransaction transaction = SupportFragmentManager.BeginTransaction();
            // The lambda removes this activity's click handlers from the fragment it receives. The
            // handlers are then attached to the returned fragment before the transaction is
            // committed.
            m_bottomBar = _SafeAddFragment(new MainBottomBarFragment(), k_bottomBarTag, transaction, Resource.Id.bottomBarArea,
                f =>
                {
                    f.RefreshClick -= _Handle_RefreshIcon_Click;
                    f.SettingsClick -= _Handle_SettingsIcon_Click;
                    f.InfoClick -= _Handle_InfoIcon_Click;
                });
            m_bottomBar.RefreshClick += _Handle_RefreshIcon_Click;
            m_bottomBar.SettingsClick += _Handle_SettingsIcon_Click;
            m_bottomBar.ErrorClick += _Handle_ErrorIcon_Click;
            m_bottomBar.InfoClick += _Handle_InfoIcon_Click;
            transaction.Commit();

            // Load animations
            m_animSync = AnimationUtils.LoadAnimation(this, Resource.Animation.clockwise);

            // The handle comes from StartAsRoot. TryParse yields null when the extra is missing,
            // and the stored intent may also be gone. The error page is only started when both
            // exist, so it opens on top of the fully built main screen.
            using (var traverser = TempDataRegistry.Handle<Intent>.TryParse(Intent.GetStringExtra(IntentKeys.ErrorIntent)))
            {
                if (traverser != null)
                {
                    var errorIntent = traverser.TryGetObject();
                    if (errorIntent != null) { StartActivity(errorIntent); }
                }
            }
        }

        protected override void OnStart()
        {
            base.OnStart();

            // Writes the perf events to the "main" file only when they are enabled, then stops
            // them. This happens once per instance, on its first start.
            if (!m_runOnce)
            {
                if (PerfEvents.Enabled)
                {
                    File.WriteAllText(AppPaths._.PerfEventsFilePath("main"), PerfEvents.Dump(CultureInfo.GetCultureInfo("it-IT")));
                }
                PerfEvents.Stop();
                m_runOnce = true;
            }

            _UpdateRefreshIcon();

            // Every subscription made here is undone in OnStop, so queue and database events only
            // touch the UI while the activity is started.
            OperationQueue._.OperationCompleted += _Handle_OperationQueue_OperationCompleted;
            OperationQueue._.PendingOperationsChanged += _Handle_OperationQueue_PendingOperationsChanged;

            Database._.EntityAdded += _Handle_Database_EntityAdded;
            Database._.EntityChanged += _Handle_Database_EntityChanged;
            Database._.EntityRemoved += _Handle_Database_EntityRemoved;

            // Matches the bar to the current page: the info icon only for the charts page, and the
            // refresh icon only when the page can reload data.
            PageFragmentBase currentPageAsPageFragmentBase = m_pager.CurrentFragment() as PageFragmentBase;
            if (currentPageAsPageFragmentBase != null)
            {
                m_bottomBar.ShowOrHideInfoIcon(currentPageAsPageFragmentBase is ChartsPageFragment);
                m_bottomBar.ShowOrHideRefreshIcon(currentPageAsPageFragmentBase.SupportsReloadData);
            }
            m_bottomBar.PageIndicator.HideBullets(4);

            // On the first start the screen is placed on the home page with index 0, and its title
            // is used as the bar text. On later starts the bullet and bar text are restored from
            // _State, which _RaiseCurrentPageChanged keeps up to date.
            if (!_State.RunOnce)
            {
                _State.RunOnce = true;
                _State.CurrentPage = 0;
                _State.CurrentPageName = Resources.GetText(Resource.String.home_page_title);
                m_bottomBar.ContextText = Resources.GetText(Resource.String.home_page_title);
                m_bottomBar.ShowOrHideInfoIcon(false);
                switch (AppState.WheType)
                {
                    case eWheType.WHE_10:
                        m_pager.SetCurrentItem<HomePageFragment>(false);
                        break;
                    case eWheType.eSeWhE:
                        m_pager.SetCurrentItem<SeHomePageFragment>(false);
                        break;
                    case eWheType.eMedWhE:
                    case eWheType.eMedWhE_SYS:
                    case eWheType.eMedWhE_PDC_SYS:
                        m_pager.SetCurrentItem<MedHomePageFragment>(false);
                        break;
                    case eWheType.eSlp:
                        m_pager.SetCurrentItem<SlpHomePageFragment>(false);
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
                m_bottomBar.PageIndicator.TurnOnBullet(0);
                // The prompt is due only when the most recent login has not accepted the terms and
                // demo mode is off. It is posted with a 2000 ms delay through the pause handler.
                // _HandleMessage then opens the terms screen and finishes this one.
                bool askGdpr = !Database._.Logins.TryGetMostRecent().AcceptTermsAndCondsOfGdpr && !AppState.DemoMode;
                if (askGdpr)
                {
                    Message askGdprMessage = m_pauseHandler.ObtainMessage((int)eMessage.AskGdprTermsAndConds);
                    m_pauseHandler.SendMessageDelayed(askGdprMessage, 2000);
                }
            }
            else
            {
                m_bottomBar.PageIndicator.TurnOnBullet(_State.CurrentPage);
                m_bottomBar.ContextText = _State.CurrentPageName;
            }

            //Error icon
            string gwId = AppState.CurrentGatewayId;
            // The error icon shows the first bus error stored for the gateway, or is hidden when
            // there is none. A stored plant may also bring up the communication error screen.
            if (!gwId.IsNullOrBlank(true))
            {
                var busErr = Database._.BusErrors.Where(gwId).FirstOrDefault();
                _UpdateErrorIcon(busErr);

                var plant = Database._.Plants.TryGet(gwId);
                if (plant != null)
                {
                    _ShowCommunicationErrorActivityIfNeeded(plant);
                }
            }
        }

        protected override void OnStop()
        {
            base.OnStop();

            // Only a current page that implements IFragmentLifecycle is told it is stopping. This
            // pairs with the OnStartFragment call in _RaiseCurrentPageChanged.
            Fragment currentPage = m_pager.CurrentFragment();
            if (currentPage != null)
            {
                IFragmentLifecycle lifecycleAwarePage = currentPage as IFragmentLifecycle;
                if (lifecycleAwarePage != null) { lifecycleAwarePage.OnStopFragment(); }
            }

            OperationQueue._.OperationCompleted -= _Handle_OperationQueue_OperationCompleted;
            OperationQueue._.PendingOperationsChanged -= _Handle_OperationQueue_PendingOperationsChanged;

            Database._.EntityAdded -= _Handle_Database_EntityAdded;
            Database._.EntityChanged -= _Handle_Database_EntityChanged;
            Database._.EntityRemoved -= _Handle_Database_EntityRemoved;
        }

        public override void OnBackPressed()
        {
            // the current page may take the press for itself (a week programme's copy is cancelled)
            var args = new CancelEventArgs<Null>(null);
            (m_pager.CurrentFragment() as IBackPressedHandler)?.HandleBackPressed(args);
            if (args.Cancelled)
                return;

            // Reached only when the current page did not cancel the press. App state is reset
            // before the base call handles back.
            WritableAppState._.Reset();

            base.OnBackPressed();
        }

        protected override void OnPause()
        {
            base.OnPause();

            // Pausing and resuming the handler together with the activity controls when a posted
            // message, such as the GDPR prompt, reaches _HandleMessage.
            m_pauseHandler.Pause();
        }

        protected override void OnResume()
        {
            base.OnResume();

            m_pauseHandler.Resume();
        }
        #endregion

        #region Pager navigation
        /// <summary>
        /// Raised from _RaiseCurrentPageChanged with the fragment that became current, before that
        /// fragment is started.
        /// </summary>
        public event EventHandler<EventArgs<Fragment>> CurrentPageChanged;

        /// <summary>
        /// The extras must be stored before the pager moves. The move raises PageSelected, and
        /// _RaiseCurrentPageChanged then fetches them through ExtrasFor. Extras stored for the page
        /// that is already current wait until a later selection of it.
        /// </summary>
        void IPagerActivity.NavigateTo<TPage>(Bundle extras)
        {
            //Manage bundle
            m_pageBundles[ typeof(TPage) ] = extras;
            m_pager.SetCurrentItem<TPage>(true);
        }

        public Fragment CurrentPage()
        {
            return m_pager.CurrentFragment();
        }

        /// <summary>
        /// Returns the bundle stored for the page's exact runtime type, or a new empty bundle, and
        /// always removes the entry. For example, after NavigateTo&lt;ChartsPageFragment&gt;(b),
        /// the first call for the charts page returns b and the next returns an empty bundle.
        /// </summary>
        public Bundle ExtrasFor(Fragment page)
        {
            Check.That<PreCondition>().WithId("170502181508").IsNotNull(page);

            Bundle navParams = m_pageBundles.GetValueOrDefault(page.GetType(), () => new Bundle());
            m_pageBundles.Remove(page.GetType());
            return navParams;
        }

        private void _Handle_Pager_PageSelected(object sender, ViewPager.PageSelectedEventArgs e)
        {
            var barFragment = (MainBottomBarFragment)SupportFragmentManager.FindFragmentByTag(k_bottomBarTag);
            // Marks the bullet for the selected position before starting the page, so the
            // indicator follows every swipe and every programmatic move.
            barFragment.PageIndicator.TurnOnBullet(e.Position);

            Fragment currentFragment = m_pager.FragmentAtIndex(e.Position);
            _RaiseCurrentPageChanged(currentFragment, true);

            PageFragmentBase currentPageAsPageFragmentBase = m_pager.CurrentFragment() as PageFragmentBase;
            if (currentPageAsPageFragmentBase != null)
            {
                m_bottomBar.ShowOrHideInfoIcon(currentPageAsPageFragmentBase is ChartsPageFragment);
                m_bottomBar.ShowOrHideRefreshIcon(currentPageAsPageFragmentBase.SupportsReloadData);
                m_bottomBar.ContextText = currentPageAsPageFragmentBase.PageTitle;
            }
        }

        /// <summary>
        /// Notifies listeners, then starts the new page with its extras, then records the page
        /// index and title in _State. The swipe test compares against the index stored by the
        /// previous call. For example, moving from page 0 to page 2 gives 0 against 2, so the swipe
        /// flag is true, while equal values make it false.
        /// </summary>
        private void _RaiseCurrentPageChanged(Fragment fragment, bool swipeOccurred)
        {
            //On first run, the two value for page selection is the same and event dont are raised
            //On this scenario we force the event (pay attention actions for this event must not depend of swipeOccurred value)
            if (swipeOccurred) { swipeOccurred = !(_State.CurrentPage == m_pager.CurrentItem); }

            var handler = CurrentPageChanged;
            if (handler != null) { handler(this, new EventArgs<Fragment>(fragment)); }

            IFragmentLifecycle lifecycleAwarePage = fragment as IFragmentLifecycle;
            if (lifecycleAwarePage != null)
            {
                var extras = ExtrasFor(fragment);
                lifecycleAwarePage.OnStartFragment(extras ?? new Bundle(), swipeOccurred);
            }

            // Updated only after the swipe test and the page start, because the test needs the
            // previous index.
            _State.CurrentPage = m_pager.CurrentItem;

            PageFragmentBase currentPageAsPageFragmentBase = m_pager.CurrentFragment() as PageFragmentBase;
            if (currentPageAsPageFragmentBase != null) { _State.CurrentPageName = currentPageAsPageFragmentBase.PageTitle; }
        }

        #endregion

        #region Event handlers
        /// <summary>
        /// May be raised away from the UI thread, so UI work is moved to it. A PlantData change for
        /// the current gateway is only logged. A Plant change goes to the communication check,
        /// which filters by gateway itself and moves its own UI call.
        /// </summary>
        private void _Handle_Database_EntityChanged(object sender, EventArgs<IEntity> e)
        {
            var changedPlantData = e.Value as PlantData;
            string currGw = AppState.CurrentGatewayId;

            if (changedPlantData != null && (changedPlantData.GatewayId == currGw))
            {
                RunOnUiThread(() => Logger.WriteDebug("+++ PlantData changed"));
            }

            var changedPlant = e.Value as Plant;
            if (changedPlant != null)
            {
                _ShowCommunicationErrorActivityIfNeeded(changedPlant);
            }
        }

        /// <summary>
        /// Queries the store again rather than using the added error, so the icon always reflects
        /// the first stored error for the gateway.
        /// </summary>
        private void _Handle_Database_EntityAdded(object sender, EventArgs<IEntity> e)
        {
            var busError = e.Value as BusError;
            if (busError != null && busError.GatewayId == AppState.CurrentGatewayId)
            {
                RunOnUiThread(() => _UpdateErrorIcon(Database._.BusErrors.Where(AppState.CurrentGatewayId).FirstOrDefault()));
            }
        }

        /// <summary>
        /// Same query as when an error is added. Once the gateway's last error is removed, the
        /// query yields null and the icon is hidden.
        /// </summary>
        private void _Handle_Database_EntityRemoved(object sender, EventArgs<IEntity> e)
        {
            var busError = e.Value as BusError;
            if (busError != null && busError.GatewayId == AppState.CurrentGatewayId)
            {
              RunOnUiThread(() => _UpdateErrorIcon(Database._.BusErrors.Where(AppState.CurrentGatewayId).FirstOrDefault()));
            }
        }

        /// <summary>
        /// The reload is delegated to the current page. Pages that do not implement
        /// IBarCommandHandler ignore the press.
        /// </summary>
        private void _Handle_RefreshIcon_Click(object sender, EventArgs e)
        {
            //Command to current page
            IBarCommandHandler currentPageAsCommandHandler = m_pager.CurrentFragment() as IBarCommandHandler;
            if (currentPageAsCommandHandler != null) { currentPageAsCommandHandler.OnCommand(eBarCommand.ReloadPageData); }
        }

        /// <summary>
        /// Pending operations changed: the icon is recomputed from the queue on the UI thread.
        /// </summary>
        private void _Handle_OperationQueue_PendingOperationsChanged(object sender, EventArgs e)
        {
            RunOnUiThread(_UpdateRefreshIcon);
        }

        /// <summary>
        /// A failed trackable operation turns the icon into the error icon right away. In developer
        /// mode it also shows a toast built by _OperationFailureMessage. Any other completion
        /// recomputes the icon from the queue.
        /// </summary>
        private void _Handle_OperationQueue_OperationCompleted(object sender, EventArgs<AsyncOperationBase> e)
        {
            this.RunOnUiThreadIfRequired(() =>
            {
                AsyncOperationBase operation = e.Value;
                if (operation.IsTrackable && !operation.Result.Success)
                {
                    m_bottomBar.RefreshIcon.SetImageDrawable(Resources.GetDrawable(Resource.Drawable.ic_action_restart_error));
                    if (AppState.AppOptions.DeveloperMode)
                    {
                        string msg = _OperationFailureMessage(operation);
                        MessageBox.ShowToast(this, msg, true);
                    }
                }
                else
                {
                    _UpdateRefreshIcon();
                }
            });
        }

        /// <summary>
        /// Settings opens as a separate activity. This screen stays underneath, and OnStart
        /// refreshes it on return.
        /// </summary>
        private void _Handle_SettingsIcon_Click(object sender, EventArgs e)
        {
            StartActivity(typeof(SettingsActivity));
        }

        /// <summary>
        /// The error is read again at click time. If it has disappeared since the icon was drawn,
        /// the icon is hidden and no page opens.
        /// </summary>
        private void _Handle_ErrorIcon_Click(object sender, EventArgs e)
        {
            //show current error
            var err = Database._.BusErrors.Where(AppState.CurrentGatewayId).FirstOrDefault();
            if (err == null)
            {
                _UpdateErrorIcon(null);
                return;
            }

            Intent intent = new Intent(this, typeof(ErrorPageActivity));
            intent.PutExtra(ErrorPageActivity.IntentKeys.GatewayId, AppState.CurrentGatewayId);
            intent.PutExtra(ErrorPageActivity.IntentKeys.Description, err.ErrorDescription);
            intent.PutExtra(ErrorPageActivity.IntentKeys.FaultCode, err.FaultCode);
            intent.PutExtra(ErrorPageActivity.IntentKeys.IsBlocking, err.IsBlocking);
            intent.PutExtra(ErrorPageActivity.IntentKeys.IsResettable, err.IsResettable);
            intent.PutExtra(ErrorPageActivity.IntentKeys.FaultIndex, err.FaultIndex);
            intent.PutExtra(ErrorPageActivity.IntentKeys.Multiplicity, err.Multiplicity);
            StartActivity(intent);
        }

        private void _Handle_InfoIcon_Click(object sender, EventArgs e)
        {
            //Command to current page
            IBarCommandHandler currentPageAsBarCommandHandler = m_pager.CurrentFragment() as IBarCommandHandler;
            if (currentPageAsBarCommandHandler != null) { currentPageAsBarCommandHandler.OnCommand(eBarCommand.ShowInfo); }
        }
        #endregion

        #region IBarCommandHandler members
        /// <summary>
        /// The current page gets the first chance to handle the command. Only ShowError and
        /// GoToHomePage have a fallback here, so any other command the page leaves unhandled
        /// returns false.
        /// </summary>
        bool IBarCommandHandler.OnCommand(eBarCommand command)
        {
            //Pass the command to the current page
            IBarCommandHandler currentPageAsBarCommandHandler = m_pager.CurrentFragment() as IBarCommandHandler;
            bool handled = false;
            if (currentPageAsBarCommandHandler != null) { handled = currentPageAsBarCommandHandler.OnCommand(command); }
            if (!handled)
            {
                switch (command)
                {
                    case eBarCommand.ShowError:
                        _StartBlockingErrorActivity();
                        handled = true;
                        break;
                    case eBarCommand.GoToHomePage:
                        // In demo mode, GoToHomePage on the WHE_10 home page opens the error page
                        // with fault code "501" and its text, instead of navigating. Both branches
                        // report the command as handled.
                        if (AppState.DemoMode && CurrentPage() is HomePageFragment)
                        {
                            //show error 501
                            Intent intent = new Intent(this, typeof(ErrorPageActivity));
                            intent.PutExtra(ErrorPageActivity.IntentKeys.GatewayId, AppState.CurrentGatewayId);
                            intent.PutExtra(ErrorPageActivity.IntentKeys.FaultCode, "501");
                            intent.PutExtra(ErrorPageActivity.IntentKeys.Description, Resources.GetString(Resource.String.error_501));
                            StartActivity(intent);
                        }
                        else
                        {
                            _GoToHomePage();
                        }
                        handled = true;
                        break;
                }
            }
            return handled;
        }

        /// <summary>
        /// async void, so the caller does not wait for the navigation. An unknown WheType throws
        /// from inside the async method.
        /// </summary>
        private async void _GoToHomePage()
        {
            switch (AppState.WheType)
            {
                case eWheType.WHE_10:
                    await m_pager.NavigateTo<HomePageFragment>();
                    break;

                case eWheType.eSeWhE:
                    await m_pager.NavigateTo<SeHomePageFragment>();
                    break;

                case eWheType.eMedWhE:
                case eWheType.eMedWhE_SYS:
                case eWheType.eMedWhE_PDC_SYS:
                    await m_pager.NavigateTo<MedHomePageFragment>();
                    break;

                case eWheType.eSlp:
                    await m_pager.NavigateTo<SlpHomePageFragment>();
                    break;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Does nothing when the gateway has no stored error. The error page then receives the same
        /// fields as when the error icon is clicked.
        /// </summary>
        private void _StartBlockingErrorActivity()
        {
            var err = Database._.BusErrors.Where(AppState.CurrentGatewayId).FirstOrDefault();
            if (err != null)
            {
                Intent intent = new Intent(this, typeof(ErrorPageActivity));
                intent.PutExtra(ErrorPageActivity.IntentKeys.GatewayId, err.GatewayId);
                intent.PutExtra(ErrorPageActivity.IntentKeys.FaultCode, err.FaultCode);
                intent.PutExtra(ErrorPageActivity.IntentKeys.Description, err.ErrorDescription);
                intent.PutExtra(ErrorPageActivity.IntentKeys.IsBlocking, err.IsBlocking);
                intent.PutExtra(ErrorPageActivity.IntentKeys.IsResettable, err.IsResettable);
                intent.PutExtra(ErrorPageActivity.IntentKeys.FaultIndex, err.FaultIndex);
                intent.PutExtra(ErrorPageActivity.IntentKeys.Multiplicity, err.Multiplicity);
                StartActivity(intent);
            }
        }
        #endregion

        #region UI
        /// <summary>
        /// Passes straight through to the pager, so pages can stop swipe navigation while they need
        /// to.
        /// </summary>
        public bool SwipeDisabled
        {
            get { return m_pager.SwipeDisabled; }
            set { m_pager.SwipeDisabled = value; }
        }

        /// <summary>
        /// Pending trackable operations show the plain icon, which spins only while one of the
        /// pending operations wants progress feedback. With none pending, the icon is set by the
        /// last completed operation: none or cancelled gives the plain icon, success the success
        /// icon, failure the error icon. For example, an empty queue whose last operation failed
        /// shows the error icon with no animation.
        /// </summary>
        private void _UpdateRefreshIcon()
        {
            var pendingOperations = OperationQueue._.PendingOperations();
            if (pendingOperations.Any(x => x.IsTrackable))
            {
                m_bottomBar.RefreshIcon.SetImageDrawable(Resources.GetDrawable(Resource.Drawable.ic_action_restart));
                if (pendingOperations.Any(x => x.ShowProgressFeedback))
                {
                    if (m_bottomBar.RefreshIcon.Animation == null) { m_bottomBar.RefreshIcon.StartAnimation(m_animSync); }
                }
                else
                {
                    m_bottomBar.RefreshIcon.ClearAnimation();
                }
            }
            else
            {
                m_bottomBar.RefreshIcon.ClearAnimation();
                AsyncOperationBase lastOp = OperationQueue._.LastCompletedOperation;
                if ((lastOp == null) || lastOp.Cancelled)
                {
                    m_bottomBar.RefreshIcon.SetImageDrawable(Resources.GetDrawable(Resource.Drawable.ic_action_restart));
                }
                else
                {
                    if (lastOp.Result.Success)
                    {
                        m_bottomBar.RefreshIcon.SetImageDrawable(Resources.GetDrawable(Resource.Drawable.ic_action_restart_success));
                    }
                    else
                    {
                        m_bottomBar.RefreshIcon.SetImageDrawable(Resources.GetDrawable(Resource.Drawable.ic_action_restart_error));
                    }
                }
            }
        }

        /// <summary>
        /// Maps an error to one of three states: null gives None, IsBlocking gives Blocking,
        /// anything else NotBlocking. Only Blocking also shows the full-screen error background and
        /// icon; None hides the bar icon as well.
        /// </summary>
        public enum eErrorState { None, NotBlocking, Blocking }
        private void _UpdateErrorIcon(BusError busError)
        {
            var state = busError == null ? eErrorState.None : (busError.IsBlocking ? eErrorState.Blocking : eErrorState.NotBlocking);
            switch (state)
            {
                case eErrorState.NotBlocking:
                    m_bottomBar.ErrorIcon.SetBackgroundResource(Resource.Drawable.error_not_blocking);
                    m_bottomBar.ErrorIcon.Visibility = ViewStates.Visible;
                    FindViewById<LinearLayout>(Resource.Id.global_error_background).Visibility = ViewStates.Gone;
                    FindViewById<LinearLayout>(Resource.Id.global_error_icon).Visibility = ViewStates.Gone;
                    break;

                case eErrorState.Blocking:
                    m_bottomBar.ErrorIcon.SetBackgroundResource(Resource.Drawable.error_blocking);
                    m_bottomBar.ErrorIcon.Visibility = ViewStates.Visible;
                    FindViewById<LinearLayout>(Resource.Id.global_error_background).Visibility = ViewStates.Visible;
                    FindViewById<LinearLayout>(Resource.Id.global_error_icon).Visibility = ViewStates.Visible;
                    break;

                case eErrorState.None:
                    m_bottomBar.ErrorIcon.Visibility = ViewStates.Gone;
                    FindViewById<LinearLayout>(Resource.Id.global_error_background).Visibility = ViewStates.Gone;
                    FindViewById<LinearLayout>(Resource.Id.global_error_icon).Visibility = ViewStates.Gone;
                    break;
            }
        }
        #endregion

        #region Handle Messages
        /// <summary>
        /// Code stored in Message.What for the delayed GDPR prompt and compared in _HandleMessage.
        /// </summary>
        enum eMessage { AskGdprTermsAndConds = 6 }

        /// <summary>
        /// Messages with any other What value are ignored. The terms activity is started before
        /// this one finishes, so the task keeps a screen.
        /// </summary>
        private void _HandleMessage(Message obj)
        {
            if (obj.What == (int)eMessage.AskGdprTermsAndConds)
            {
                Intent intent = new Intent(this, typeof(AcceptTermsAndCondsOfGdprActivity));
                StartActivity(intent);
                Finish();
            }
        }
        #endregion

        #region Helpers
        /// <summary>
        /// Returns an empty string for a successful operation. Otherwise it returns the operation's
        /// ToString followed by " failed", plus ": " and the reason when one is given, for example
        /// "Op failed: timeout".
        /// </summary>
        private static string _OperationFailureMessage(AsyncOperationBase operation)
        {
            if (operation.Result.Success) { return string.Empty; }

            var builder = new System.Text.StringBuilder(operation.ToString());
            builder.Append(" failed");
            if (!operation.Result.FailureReason.IsNullOrBlank(true))
            {
                builder.Append(": ");
                builder.Append(operation.Result.FailureReason);
            }
            return builder.ToString();
        }

        /// <summary>
        /// Acts only on the current gateway's plant and only when its state is not NONE. The stored
        /// state is set back to NONE first, so a stored state leads to one screen. ERROR picks
        /// Offline48H or Offline from IsOffline48H, and every other non-NONE state picks
        /// ServerError. The plant list is then reloaded without waiting, and the screen is started
        /// on the UI thread.
        /// </summary>
        private void _ShowCommunicationErrorActivityIfNeeded(Plant plant)
        {
            Check.That<PreCondition>().WithId("191127131157").IsNotNull(plant);

            if (AppState.CurrentGatewayId != plant.GatewayId) { return; }

            var communicationState = plant.CommunicationState;
            if (communicationState != eGwCommunicationState.NONE)
            {
                Database._.Plants.TryUpdate(plant.GatewayId, x => { x.CommunicationState = eGwCommunicationState.NONE; });
                var errType = CommunicationErrorActivity.eErrorType.ServerError;
                if (communicationState == eGwCommunicationState.ERROR)
                {
                    errType = plant.IsOffline48H
                        ? CommunicationErrorActivity.eErrorType.Offline48H
                        : CommunicationErrorActivity.eErrorType.Offline;
                }

                // Reload plants
                PlantService._.MyPlants(AppState.AuthToken, "YOUR_APP_ID", CancellationToken.None)
                    .FireAndForget();

                this.RunOnUiThreadIfRequired(() => CommunicationErrorActivity.StartMe(this, plant.GatewayId, plant.GatewaySerial, errType));
            }
        }
        #endregion

        #region Public API
        /// <summary>
        /// Opens the main screen as the root of a new task for the given gateway, after checking
        /// all three arguments.
        /// </summary>
        public static void StartAsRoot(Activity context, string gatewayId, IDatabase database)
        {
            Check.That<PreCondition>()
                .WithId("170429152036").IsNotNull(context)
                .WithId("170429152045").IsNotNullOrEmpty(gatewayId)
                .WithId("170429151550").IsNotNull(database);

            Intent intent = new Intent(context, typeof(MainActivity));

            // When the gateway already has a bus error, its error page intent is prepared now. The
            // intent is stored in TempDataRegistry, and only the handle string travels in the
            // extra; OnCreate opens that page once the main screen is built.
            var busError = database.BusErrors.Where(gatewayId).FirstOrDefault();
            if (busError != null)
            {
                Intent errorIntent = new Intent(context, typeof(ErrorPageActivity));
                errorIntent.PutExtra(ErrorPageActivity.IntentKeys.GatewayId, busError.GatewayId);
                errorIntent.PutExtra(ErrorPageActivity.IntentKeys.Description, busError.ErrorDescription);
                errorIntent.PutExtra(ErrorPageActivity.IntentKeys.FaultCode, busError.FaultCode);
                errorIntent.PutExtra(ErrorPageActivity.IntentKeys.IsBlocking, busError.IsBlocking);
                errorIntent.PutExtra(ErrorPageActivity.IntentKeys.IsResettable, busError.IsResettable);
                errorIntent.PutExtra(ErrorPageActivity.IntentKeys.FaultIndex, busError.FaultIndex);
                errorIntent.PutExtra(ErrorPageActivity.IntentKeys.Multiplicity, busError.Multiplicity);

                var handle = TempDataRegistry.Register(errorIntent, false);
                intent.PutExtra(IntentKeys.ErrorIntent, (string)handle);
            }

            // NewTask together with ClearTask removes the activities already in the task, so this
            // screen becomes its root.
            intent.AddFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask);
            context.StartActivity(intent);
        }
        #endregion

        #region Injection
        /// <summary>
        /// Lets callers start an activity and receive its result through a callback, by forwarding
        /// to the base activity's helper.
        /// </summary>
        public void StartActivityForResult<TActivity>(Action<Result, Intent, Activity> action) where TActivity : Activity
        {
            _StartActivityForResult<TActivity>(action);
        }

        /// <summary>
        /// Same as above, for a prepared intent.
        /// </summary>
        public void StartActivityForResult(Intent intent, Action<Result, Intent, Activity> action)
        {
            _StartActivityForResult(intent, action);
        }
        #endregion

        #region ICatastroficViewErrorListener
        /// <summary>
        /// A view error restarts the main activity in a cleared task. Only a warning is logged; the
        /// exception itself is not recorded.
        /// </summary>
        public void OnCatastroficViewError(View view, Exception exception)
        {
            Logger.WriteWarning("+++RESTART MAIN ACTIVITY+++");
            Intent intent = new Intent(this, typeof(MainActivity));
            intent.AddFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask);
            StartActivity(intent);
        }
        #endregion
    }
}
