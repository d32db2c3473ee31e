/*
 * Runs the home page for a heating plant: water temperature, remaining time, power and eco
 * toggles, a plant-mode radio group, and up to four shower slots, each with a bar, a shower toggle
 * and a person toggle. _DoCreateView inflates the layout, finds the views, tags each slot with its
 * 1-based number and hides slots the plant cannot request. Every user action and every model event
 * first refreshes the view model. If the plant no longer exists, it shows a message and restarts
 * the app from its launcher; otherwise a user action turns into a command, which is enqueued as an
 * async operation on the shared queue. When an operation completes or a PlantData entity changes,
 * the page redraws through _RefreshUI. _DoStartFragment subscribes to those two events and
 * _DoStopFragment removes the same handlers, so the pair must stay balanced.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Android;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.Content;
using Android.Support.V4.View;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using QuanoLin.Mobile.Core.Configuration;
using QuanoLin.Mobile.Demo;
using QuanoLin.Mobile.Entities;
using QuanoLin.Mobile.Entities.Repos;
using QuanoLin.Mobile.Infrastructure;
using QuanoLin.Mobile.Presentation.Home;
using UtilsLite;
using UtilsLite.Extensions;
using UtilsLite.Patterns;

namespace QuanoLin.Mobile
{
    public class HomePageFragment : PageFragmentBase, View.IOnTouchListener, IBarCommandHandler
    {

        /// <summary>
        /// Groups the five views of one shower slot. In every slot state exactly one of BarAnim,
        /// BarOn and BarOff is visible, Shower shows whether the shower is available, and Man shows
        /// whether it is requested.
        /// </summary>
        public class MyTuple
        {
            private readonly View m_barAnim;
            private readonly View m_barOn;
            private readonly View m_barOff;
            private readonly ToggleButton m_shower;
            private readonly ToggleButton m_man;

            public MyTuple(View barAnim, View barOn, View barOff, ToggleButton shower, ToggleButton man)
            {
                m_barAnim = barAnim;
                m_barOn = barOn;
                m_barOff = barOff;
                m_shower = shower;
                m_man = man;
            }

            public View BarAnim => m_barAnim;
            public View BarOn => m_barOn;
            public View BarOff => m_barOff;
            public ToggleButton Shower => m_shower;
            public ToggleButton Man => m_man;
        }




        /// <summary>
        /// The injected services below are read through Value on every use rather than being cached
        /// in fields.
        /// </summary>
        public readonly Injectable<IHomeViewModel> ViewModel = new Injectable<IHomeViewModel>();
        public readonly Injectable<Core.Operations.IAsyncOperationQueue> OperationQueue = new Injectable<Core.Operations.IAsyncOperationQueue>();
        public readonly Injectable<IAppSettings> AppSettings = new Injectable<IAppSettings>();
        public readonly Injectable<WaterTemperatureProbeDemo> WaterTemperatureProbe = new Injectable<WaterTemperatureProbeDemo>();
        public readonly Injectable<IDatabase> Database = new Injectable<IDatabase>();

        private TextView m_lbTemperature;
        private TextView m_lbRemainingTime;
        private ToggleButton m_btnOnOff;
        private ToggleButton m_chkEco;
        private RadioButton m_rbProg;
        private RadioButton m_rbManu;
        private RadioButton m_rbNight;
        private RadioGroup m_radioGroup;

        /// <summary>
        /// Always built with four entries, indexed 0 to 3 by shower slot, whatever the plant's
        /// maximum.
        /// </summary>
        private List<MyTuple> m_tuples;

        private List<LinearLayout> m_showerContainers;
        /// <summary>
        /// These hold the same ToggleButton instances as each tuple's Shower; the list exists to
        /// attach touch listeners.
        /// </summary>
        private List<ToggleButton> m_showerImageContainers;
        /// <summary>
        /// These hold the same instances as each tuple's Man; the list is also used to hide or show
        /// all person toggles when power changes.
        /// </summary>
        private List<ToggleButton> m_showerPersonContainers;

        /// <summary>
        /// Kept so that _RefreshUI can look up the radio group and eco toggle by id.
        /// </summary>
        private View m_mainView;



        protected override void _DoStartFragment(Bundle bundle, bool swipeOccurred)
        {
            // Both subscriptions are removed in _DoStopFragment; adding a handler here without
            // removing it there would leave a second redraw attached after the next start.
            OperationQueue.Value.OperationCompleted += _Handle_OperationQueue_OperationCompleted;
            Database.Value.EntityChanged += _Handle_Database_EntityChanged;

            ViewModel.Value.Refresh();

            if (ViewModel.Value.IsMissingPlant)
            {
                var message = Resources.GetString(Resource.String.PlantDeleted);
                // The restart is wrapped in RunOnUiThreadIfRequired, so it runs on the UI thread
                // whichever thread invokes the dismissal callback.
                MessageBox.ShowInfo(Activity, message, () =>
                {
                    UtilsLite.Droid.ActivityHelper.RunOnUiThreadIfRequired(Activity, () => AppLauncherActivity.StartAsRoot(Activity));
                });
            }
            else
            {
                // Draws the current view-model state right away, before any reload finishes.
                _RefreshUI();

                if (swipeOccurred)
                {
                    // Skips enqueueing when a ReloadPage operation is already waiting, so repeated
                    // swipes do not stack reloads.
                    var reloadOpPending = OperationQueue.Value.AnyPendingOperations(op => op.Id == Core.eOperationId.ReloadPage);

                    if (!reloadOpPending)
                    {
                        // Uses the Default cache policy here, whereas the reload bar command
                        // forces AlwaysExpired.
                        OperationQueue.Value.Enqueue(new Core.Operations.ReloadHomeAsyncOperation(AppState.TakeSnapshot(), Core.Services.CachePolicies.CacheExpirationPolicy.Default));
                    }
                }



            }
        }

        protected override void _DoStopFragment()
        {
            OperationQueue.Value.OperationCompleted -= _Handle_OperationQueue_OperationCompleted;
            Database.Value.EntityChanged -= _Handle_Database_EntityChanged;
        }

        protected override View _DoCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            m_mainView = inflater.Inflate(Resource.Layout.Page_Interni, container, false);

            // With no current gateway, the layout is returned without finding any view or
            // assigning any field.
            if (AppState.CurrentGatewayId.IsNullOrBlank())
            {
                Logger.WriteWarning("App was killed by Android");
                return m_mainView;
            }

            m_lbTemperature = m_mainView.FindViewById<TextView>(Resource.Id.lbTemperature);
            m_lbRemainingTime = m_mainView.FindViewById<TextView>(Resource.Id.lbRemainingTime);
            m_btnOnOff = m_mainView.FindViewById<ToggleButton>(Resource.Id.btnOnOff);
            m_chkEco = m_mainView.FindViewById<ToggleButton>(Resource.Id.chkEco);
            m_rbProg = m_mainView.FindViewById<RadioButton>(Resource.Id.rbProg);
            m_rbManu = m_mainView.FindViewById<RadioButton>(Resource.Id.rbManu);
            m_rbNight = m_mainView.FindViewById<RadioButton>(Resource.Id.rbNight);
            m_radioGroup = m_mainView.FindViewById<RadioGroup>(Resource.Id.rbPollGrop);


            FontManager.SetTypeface(m_lbRemainingTime);
            FontManager.SetTypeface(m_lbTemperature);

            // The number of shower slots the plant supports; it decides which containers are
            // hidden and how many slots get tags below.
            var nTuples = Database.Value.PlantData.Get(AppState.CurrentGatewayId).MaxRequestableShowers;

            m_tuples = new List<MyTuple>
            {
                new MyTuple( m_mainView.FindViewById<View>(Resource.Id.imgBarAnim_1),  m_mainView.FindViewById<View>(Resource.Id.imgBarOn_1),  m_mainView.FindViewById<View>(Resource.Id.imgBarOff_1),  m_mainView.FindViewById<ToggleButton>(Resource.Id.btnShower_1), m_mainView.FindViewById<ToggleButton>(Resource.Id.btnMan_1)),
                new MyTuple( m_mainView.FindViewById<View>(Resource.Id.imgBarAnim_2),  m_mainView.FindViewById<View>(Resource.Id.imgBarOn_2),  m_mainView.FindViewById<View>(Resource.Id.imgBarOff_2),  m_mainView.FindViewById<ToggleButton>(Resource.Id.btnShower_2), m_mainView.FindViewById<ToggleButton>(Resource.Id.btnMan_2)),
                new MyTuple( m_mainView.FindViewById<View>(Resource.Id.imgBarAnim_3),  m_mainView.FindViewById<View>(Resource.Id.imgBarOn_3),  m_mainView.FindViewById<View>(Resource.Id.imgBarOff_3),  m_mainView.FindViewById<ToggleButton>(Resource.Id.btnShower_3), m_mainView.FindViewById<ToggleButton>(Resource.Id.btnMan_3)),
                new MyTuple( m_mainView.FindViewById<View>(Resource.Id.imgBarAnim_4),  m_mainView.FindViewById<View>(Resource.Id.imgBarOn_4),  m_mainView.FindViewById<View>(Resource.Id.imgBarOff_4),  m_mainView.FindViewById<ToggleButton>(Resource.Id.btnShower_4), m_mainView.FindViewById<ToggleButton>(Resource.Id.btnMan_4)),
            };

            m_showerContainers = new List<LinearLayout>
            {
                m_mainView.FindViewById<LinearLayout>(Resource.Id.containerShower_1),
                m_mainView.FindViewById<LinearLayout>(Resource.Id.containerShower_2),
                m_mainView.FindViewById<LinearLayout>(Resource.Id.containerShower_3),
                m_mainView.FindViewById<LinearLayout>(Resource.Id.containerShower_4)
            };

            // This page listens to touches on the whole container and on both toggles of every
            // slot, so a touch anywhere in a slot reaches OnTouch.
            foreach (var frameLayout in m_showerContainers)
            {
                frameLayout.SetOnTouchListener(this);
            }

            m_showerImageContainers = new List<ToggleButton>()
            {
                m_mainView.FindViewById<ToggleButton>(Resource.Id.btnShower_1),
                m_mainView.FindViewById<ToggleButton>(Resource.Id.btnShower_2),
                m_mainView.FindViewById<ToggleButton>(Resource.Id.btnShower_3),
                m_mainView.FindViewById<ToggleButton>(Resource.Id.btnShower_4)
            };

            foreach (var imageView in m_showerImageContainers)
            {
                imageView.SetOnTouchListener(this);
            }

            m_showerPersonContainers = new List<ToggleButton>()
            {
                m_mainView.FindViewById<ToggleButton>(Resource.Id.btnMan_1),
                m_mainView.FindViewById<ToggleButton>(Resource.Id.btnMan_2),
                m_mainView.FindViewById<ToggleButton>(Resource.Id.btnMan_3),
                m_mainView.FindViewById<ToggleButton>(Resource.Id.btnMan_4)
            };

            foreach (var imageView in m_showerPersonContainers)
            {
                imageView.SetOnTouchListener(this);
            }



            // A value of 2 hides slots 3 and 4, and 3 hides slot 4. Any other value hides nothing,
            // so 4 shows all slots.
            if (nTuples == 2)
            {
                m_mainView.FindViewById<LinearLayout>(Resource.Id.containerShower_3).Visibility = ViewStates.Gone;
                m_mainView.FindViewById<LinearLayout>(Resource.Id.containerShower_4).Visibility = ViewStates.Gone;
            }

            if (nTuples == 3)
            {
                m_mainView.FindViewById<LinearLayout>(Resource.Id.containerShower_4).Visibility = ViewStates.Gone;
            }


            // Tags are the 1-based slot numbers that OnTouch parses back to find the slot; for
            // example, slot index 2 gets tag 3. Slots at or beyond nTuples get no tag.
            for (int i = 0; i < nTuples; i++)
            {
                var t = m_tuples[i];

                t.BarAnim.Tag = i + 1;
                t.BarOn.Tag = i + 1;
                t.BarOff.Tag = i + 1;
                t.Shower.Tag = i + 1;
                t.Man.Tag = i + 1;
                m_showerContainers[i].Tag = i + 1;
            }

            var progressBar = m_mainView.FindViewById<SeekBar>(Resource.Id.progressBar);

            // Radio tags carry enum names, which _Handle_ChkPlantMode_CheckedChanged parses back
            // into eVelisPlantMode.
            m_rbManu.Tag = eVelisPlantMode.ManualShowers.ToString();
            m_rbNight.Tag = eVelisPlantMode.NightMode.ToString();
            m_rbProg.Tag = eVelisPlantMode.TimeProgram.ToString();
           


            ViewModel.Value.Refresh();

            if (ViewModel.Value.IsMissingPlant)
            {
                return m_mainView;
            }

            // The progress bar is hidden only when the plant exists; on the missing-plant return
            // above it keeps its layout visibility.
            progressBar.Visibility = ViewStates.Gone;



            return m_mainView;
        }

        public override bool SupportsReloadData => true;

        public override string PageTitle => Resources.GetString(Resource.String.TitleHome);




        #region Come reagire agli eventi GUI

        /// <summary>
        /// Tapping the slot equal to the current request count lowers the count by one, and any
        /// other slot sets the count to that slot's number. With 3 requested, tapping slot 3 sends
        /// 2, tapping slot 1 sends 1, and tapping slot 4 sends 4.
        /// </summary>
        private void _ExecuteSetRequestedShowersCommand(int showerNo)
        {
            if (showerNo == ViewModel.Value.RequestedShowers)
            {
                _ExecuteCommand(eHomeCmdId.SetRequestedShowers, showerNo - 1);
            }
            else
            {
                _ExecuteCommand(eHomeCmdId.SetRequestedShowers, showerNo);
            }

        }

        /// <summary>
        /// Returns false only when the command is disabled and nothing is enqueued. It returns true
        /// both when an operation is enqueued and when the missing-plant message is shown.
        /// </summary>
        private bool _ExecuteCommand(eHomeCmdId cmdId, params object[] args)
        {

            ViewModel.Value.Refresh();

            if (ViewModel.Value.IsMissingPlant)
            {
                MessageBox.ShowInfo(Activity, "L'impianto non esiste più".ToBeTranslated(), () =>
                {
                    AppLauncherActivity.StartAsRoot(Activity);
                });
                return true;
            }

            // Commands is looked up by id and cast to IHomeCommand, which supplies IsEnabled and
            // CreateAsyncOperation.
            var cmd = (IHomeCommand)ViewModel.Value.Commands[cmdId];

            if (!cmd.IsEnabled())
            {
                return false;
            }

            var cancellationTokenSource = new CancellationTokenSource();
            // The app-state snapshot is always appended as the last argument. SetRequestedShowers
            // with 2 becomes [2, snapshot], and Power_On with no arguments becomes [snapshot].
            args = args.Concat(new[] { AppState.TakeSnapshot() }).ToArray();
            var asyncOperation = cmd.CreateAsyncOperation(cancellationTokenSource.Token, args);
            OperationQueue.Value.Enqueue(asyncOperation);

            return true;
        }


        private void _RefreshUI()
        {

            // Handlers are detached while Checked is set from the model, so programmatic changes
            // do not fire commands back to the plant; they are attached again further down.
            m_btnOnOff.CheckedChange -= _Handle_ChkOn_CheckedChanged;
            m_rbProg.CheckedChange -= _Handle_ChkPlantMode_CheckedChanged;
            m_rbManu.CheckedChange -= _Handle_ChkPlantMode_CheckedChanged;
            m_rbNight.CheckedChange -= _Handle_ChkPlantMode_CheckedChanged;
            m_chkEco.CheckedChange -= _Handle_ChkEco_CheckedChanged;

            m_btnOnOff.Checked = ViewModel.Value.On;
            m_chkEco.Checked = ViewModel.Value.EcoActive;

            m_chkEco.Enabled = ViewModel.Value.EcoButtonEnabled;
            m_rbProg.Enabled = ViewModel.Value.ProgButtonEnabled;
            m_rbManu.Enabled = ViewModel.Value.ManualButtonEnabled;
            m_rbNight.Enabled = ViewModel.Value.NightButtonEnabled;




            // The shower slots are drawn from three counts and a heating flag, in the same order
            // as the method's parameters.
            _UpdateShowersUI(ViewModel.Value.RequestedShowers, ViewModel.Value.Heating, ViewModel.Value.AvailableShowers);


            // ClearCheck first, so that Check always selects the mode's radio even if the group
            // already held a selection.
            m_radioGroup.ClearCheck();
            switch (ViewModel.Value.PlantMode)
            {
                case eVelisPlantMode.TimeProgram:
                // TimeProgram and ProgramNotActivable both show as the program radio; any mode
                // other than the four listed throws.
                case eVelisPlantMode.ProgramNotActivable:
                    m_radioGroup.Check(m_rbProg.Id);
                    break;

                case eVelisPlantMode.ManualShowers:
                    m_radioGroup.Check(m_rbManu.Id);
                    break;

                case eVelisPlantMode.NightMode:
                    m_radioGroup.Check(m_rbNight.Id);
                    break;

                default:
                    throw new ArgumentOutOfRangeException();
            }

            m_lbTemperature.Text = ViewModel.Value.WaterTemperature + "°";
            m_lbRemainingTime.Text = ViewModel.Value.RemainingTimeText;
            // Invisible rather than Gone keeps the label's space in the layout.
            m_lbRemainingTime.Visibility = ViewModel.Value.RemainingTimeVisible ? ViewStates.Visible : ViewStates.Invisible;


            m_btnOnOff.CheckedChange += _Handle_ChkOn_CheckedChanged;
            m_rbProg.CheckedChange += _Handle_ChkPlantMode_CheckedChanged;
            m_rbManu.CheckedChange += _Handle_ChkPlantMode_CheckedChanged;
            m_rbNight.CheckedChange += _Handle_ChkPlantMode_CheckedChanged;
            m_chkEco.CheckedChange += _Handle_ChkEco_CheckedChanged;


            // When the plant is off, the mode group, eco toggle and person toggles are made
            // invisible but keep their space, and OnTouch ignores taps.
            if (!ViewModel.Value.On)
            {
                m_mainView.FindViewById<RadioGroup>(Resource.Id.rbPollGrop).Visibility = ViewStates.Invisible;
                m_mainView.FindViewById<ToggleButton>(Resource.Id.chkEco).Visibility = ViewStates.Invisible;
                foreach (var t in m_showerPersonContainers) t.Visibility = ViewStates.Invisible;
            }
            else
            {
                m_mainView.FindViewById<RadioGroup>(Resource.Id.rbPollGrop).Visibility = ViewStates.Visible;
                m_mainView.FindViewById<ToggleButton>(Resource.Id.chkEco).Visibility = ViewStates.Visible;
                foreach (var t in m_showerPersonContainers) t.Visibility = ViewStates.Visible;
            }

        }

        /// <summary>
        /// Shows the off bar, stops any running animations, and unchecks both toggles of the slot.
        /// </summary>
        private void _SetStateDisabled(int showerIdx)
        {
            m_tuples[showerIdx].BarAnim.Visibility = ViewStates.Gone;
            m_tuples[showerIdx].BarOn.Visibility = ViewStates.Gone;
            m_tuples[showerIdx].BarOff.Visibility = ViewStates.Visible;

            m_tuples[showerIdx].Shower.ClearAnimation();
            m_tuples[showerIdx].BarAnim.ClearAnimation();

            m_tuples[showerIdx].Shower.Checked = false;
            m_tuples[showerIdx].Man.Checked = false;
        }


        /// <summary>
        /// Shows the on bar; the person toggle is checked only when the slot is within the
        /// requested count.
        /// </summary>
        private void _SetStateReady(int showerIdx, bool requested)
        {
            m_tuples[showerIdx].BarAnim.Visibility = ViewStates.Gone;
            m_tuples[showerIdx].BarOn.Visibility = ViewStates.Visible;
            m_tuples[showerIdx].BarOff.Visibility = ViewStates.Gone;

            m_tuples[showerIdx].Shower.ClearAnimation();
            m_tuples[showerIdx].BarAnim.ClearAnimation();

            m_tuples[showerIdx].Shower.Checked = true;
            m_tuples[showerIdx].Man.Checked = requested;
        }

        /// <summary>
        /// New animation instances are loaded on every call, one rotating the shower toggle and one
        /// animating the bar.
        /// </summary>
        private void _SetStateInProgress(int showerIdx)
        {
            var showerAnimation = AnimationUtils.LoadAnimation(Activity, Resource.Animation.rotateDocciaAnim);
            var barAnimation = AnimationUtils.LoadAnimation(Activity, Resource.Animation.alphaBarAnim);


            m_tuples[showerIdx].BarAnim.Visibility = ViewStates.Visible;
            m_tuples[showerIdx].BarOn.Visibility = ViewStates.Gone;
            m_tuples[showerIdx].BarOff.Visibility = ViewStates.Gone;

            m_tuples[showerIdx].Shower.StartAnimation(showerAnimation);
            m_tuples[showerIdx].BarAnim.StartAnimation(barAnimation);

            m_tuples[showerIdx].Shower.Checked = true;
            m_tuples[showerIdx].Man.Checked = true;
        }

        /// <summary>
        /// Shows the off bar and checks only the person toggle. Shower.Checked stays false because
        /// _UpdateShowersUI has just disabled every slot.
        /// </summary>
        private void _SetStateRequested(int showerIdx)
        {
            m_tuples[showerIdx].BarAnim.Visibility = ViewStates.Gone;
            m_tuples[showerIdx].BarOn.Visibility = ViewStates.Gone;
            m_tuples[showerIdx].BarOff.Visibility = ViewStates.Visible;

            m_tuples[showerIdx].Shower.ClearAnimation();
            m_tuples[showerIdx].BarAnim.ClearAnimation();

            m_tuples[showerIdx].Man.Checked = true;
        }



        /// <summary>
        /// Every slot is first reset to disabled, then slots up to the larger of the available and
        /// requested counts are drawn. With available 1, requested 3 and heating true, slot 0 is
        /// ready with its person checked, slots 1 and 2 animate, and slot 3 stays disabled. The
        /// count must not exceed the four tuples.
        /// </summary>
        private void _UpdateShowersUI(int requestedShowers, bool heating, int availableShowers)
        {


            for (int i = 0; i < m_tuples.Count; i++) _SetStateDisabled(i);

            var nTotalShowers = Math.Max(availableShowers, requestedShowers);
            for (int i = 0; i < nTotalShowers; i++)
            {
                if (i < availableShowers)
                {
                    // Available slots are ready; requested ones beyond that are in progress while
                    // heating and merely requested otherwise.
                    _SetStateReady(i, i < requestedShowers);
                }
                else if (heating)
                {
                    _SetStateInProgress(i);
                }
                else
                {
                    _SetStateRequested(i);
                }

            }

        }


        /// <summary>
        /// Switching on sends Power_On at once, while switching off waits for the user to confirm.
        /// </summary>
        private void _Handle_ChkOn_CheckedChanged(object sender, EventArgs e)
        {
            var checkBox = (ToggleButton)sender;

            if (checkBox.Checked)
            {
                _ExecuteCommand(eHomeCmdId.Power_On);
            }
            else
            {
                checkBox.Checked = true; // Rilascerà CheckedChange event, ma dobbiamo simulare che il checkbox sia tornato al suo stato iniziale
                MessageBox.ShowConfirm(Activity, Resources.GetString(Resource.String.QuestionPowerOff), () =>
                {
                    // The handler is detached around Toggle so that moving the button to off does
                    // not re-enter this method before Power_Off is sent.
                    m_btnOnOff.CheckedChange -= _Handle_ChkOn_CheckedChanged;
                    checkBox.Toggle();
                    m_btnOnOff.CheckedChange += _Handle_ChkOn_CheckedChanged;
                    _ExecuteCommand(eHomeCmdId.Power_Off);
                });
            }
        }

        /// <summary>
        /// This is the mirror of the power toggle: turning eco on needs confirmation, while turning
        /// it off sends EcoOff at once.
        /// </summary>
        private void _Handle_ChkEco_CheckedChanged(object sender, EventArgs e)
        {
            var checkBox = (ToggleButton)sender;

            if (checkBox.Checked)
            {
                checkBox.Checked = false; // Rilascerà CheckedChange event, ma dobbiamo simulare che il checkbox sia tornato al suo stato iniziale
                MessageBox.ShowConfirm(Activity, Resources.GetString(Resource.String.QuestionErer), () =>
                {
                    // Detaching around Toggle keeps the confirmed switch to on from re-entering
                    // this handler.
                    m_chkEco.CheckedChange -= _Handle_ChkEco_CheckedChanged;
                    checkBox.Toggle();
                    m_chkEco.CheckedChange += _Handle_ChkEco_CheckedChanged;
                    _ExecuteCommand(eHomeCmdId.EcoOn);
                });

            }
            else
            {
                _ExecuteCommand(eHomeCmdId.EcoOff);
            }
        }

        /// <summary>
        /// A radio change also fires for the radio being unchecked, so only the newly checked one
        /// acts.
        /// </summary>
        private async void _Handle_ChkPlantMode_CheckedChanged(object sender, EventArgs e)
        {
            var radio = (RadioButton)sender;

            if (!radio.Checked) return;

            var plantMode = EnumHelper<eVelisPlantMode>.Parse(radio.Tag.ToString());

            // Waits 50 ms, then runs the command on the UI thread, because the continuation after
            // await in this async void method is not guaranteed to be on it.
            await Task.Delay(50);
            Activity.RunOnUiThread(() =>
            {


                switch (plantMode)
                {
                    case eVelisPlantMode.ManualShowers:
                        // The confirmation toast shows only when _ExecuteCommand returns true.
                        if (_ExecuteCommand(eHomeCmdId.PlantMode_SetManual))
                            MessageBox.ShowToast(Activity, Resources.GetString(Resource.String.PlantModeManualToast), false);
                        break;

                    case eVelisPlantMode.TimeProgram:
                    case eVelisPlantMode.ProgramNotActivable:
                        if (_ExecuteCommand(eHomeCmdId.PlantMode_SetProg))
                            MessageBox.ShowToast(Activity, Resources.GetString(Resource.String.PlantModeTimeProgramToast), false);
                        break;

                    case eVelisPlantMode.NightMode:
                        if (_ExecuteCommand(eHomeCmdId.PlantMode_SetNight))
                            MessageBox.ShowToast(Activity, Resources.GetString(Resource.String.PlantModeNightToast), false);
                        break;

                    default:
                        throw new ArgumentOutOfRangeException();
                }


            });



        }


        #endregion

        #region Come reagire agli eventi del MODEL


        /// <summary>
        /// Refreshes the view model after every completed operation, then redraws on the UI thread,
        /// because the queue may raise this event from another thread.
        /// </summary>
        private void _Handle_OperationQueue_OperationCompleted(object sender, EventArgs<Core.Operations.AsyncOperationBase> e)
        {
            ViewModel.Value.Refresh();

            if (ViewModel.Value.IsMissingPlant)
            {
                MessageBox.ShowInfo(Activity, "L'impianto non esiste più".ToBeTranslated(), () =>
                {
                    AppLauncherActivity.StartAsRoot(Activity);
                });
            }
            else
            {
                Activity.RunOnUiThread(_RefreshUI);
            }


        }

        private void _Handle_Database_EntityChanged(object sender, EventArgs<IEntity> e)
        {
            // Only PlantData changes redraw the page; other entity types are ignored.
            if (e.Value is PlantData)
            {
                ViewModel.Value.Refresh();

                if (ViewModel.Value.IsMissingPlant)
                {
                    MessageBox.ShowInfo(Activity, "L'impianto non esiste più".ToBeTranslated(), () =>
                    {
                        AppLauncherActivity.StartAsRoot(Activity);
                    });
                }
                else
                {
                    Activity.RunOnUiThread(_RefreshUI);
                }
            }
        }





        #endregion






        #region Implementazione IOnTouchListener

        /// <summary>
        /// Always returns true, so every touch is consumed here and never reaches the toggles' own
        /// click handling.
        /// </summary>
        public bool OnTouch(View v, MotionEvent e)
        {
            ViewModel.Value.Refresh();

            if (ViewModel.Value.IsMissingPlant)
            {
                MessageBox.ShowInfo(Activity, "L'impianto non esiste più".ToBeTranslated(), () =>
                {
                    AppLauncherActivity.StartAsRoot(Activity);
                });
                return true;
            }

            // Also returns true, so touches are consumed when the plant is off.
            if (!ViewModel.Value.On) return true; // Se la caldaia e' spenta ignoriamo il tocco

            // While SetRequestedShowers is disabled, each touch event shows the wait toast and
            // changes nothing.
            if (!((IHomeCommand)ViewModel.Value.Commands[eHomeCmdId.SetRequestedShowers]).IsEnabled())
            {
                MessageBox.ShowToast(Activity, Resources.GetString(Resource.String.ToastAttendere2Minuti), false);
                return true;
            }

            // The tag is the 1-based slot number set in _DoCreateView; for example, tag 2 gives
            // container index 1.
            var objectId = int.Parse(v.Tag.ToString());
            var i = objectId - 1;


            switch (e.Action)
            {
                // Down highlights the slot, Up sends the request and restores the normal colour,
                // Move keeps the highlight, and any other action, such as cancel, restores the
                // colour.
                case MotionEventActions.Down:
                    m_showerContainers[i].SetBackgroundColor(Resources.GetColor(Resource.Color.hoverCell));
                    break;
                case MotionEventActions.Up:
                    _ExecuteSetRequestedShowersCommand(objectId);
                    m_showerContainers[i].SetBackgroundColor(Resources.GetColor(Resource.Color.normalCell));
                    break;
                case MotionEventActions.Move:
                    break;
                default:
                    m_showerContainers[i].SetBackgroundColor(Resources.GetColor(Resource.Color.normalCell));
                    break;
            }

            return true;

        }


        #endregion

        /// <summary>
        /// Handles only ReloadPageData and returns true for it even when a reload is already
        /// pending and nothing is enqueued; every other command returns false.
        /// </summary>
        bool IBarCommandHandler.OnCommand(eBarCommand command)
        {
            if (command == eBarCommand.ReloadPageData)
            {
                var reloadOpPending = OperationQueue.Value.AnyPendingOperations(op => op.Id == Core.eOperationId.ReloadPage);

                if (!reloadOpPending)
                {
                    // AlwaysExpired makes this reload ignore cached data, unlike the Default
                    // policy used after a swipe.
                    OperationQueue.Value.Enqueue(new Core.Operations.ReloadHomeAsyncOperation(AppState.TakeSnapshot(), Core.Services.CachePolicies.CacheExpirationPolicy.AlwaysExpired));
                }

                return true;
            }

            return false;
        }
    }
}
