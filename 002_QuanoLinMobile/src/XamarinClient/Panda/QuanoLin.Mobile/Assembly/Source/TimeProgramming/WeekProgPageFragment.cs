/*
 * Android fragment that shows the current gateway's weekly shower plan as one row per weekday, and
 * lets the user add or edit showers through popup activities, copy days through a CopyManager,
 * apply stored scenarios, and then save or discard the changes. _DoCreateView fills the
 * day-to-layout map, builds the renderer and copy manager on top of it and wires every button.
 * _DoStartFragment subscribes to database events, shows the cached plan and queues a reload. Edits
 * change m_timeProg.WeeklyPlan in place, set m_dirty, re-render the day and show the apply panel.
 * While m_dirty is set, incoming database updates are ignored so they cannot overwrite unsaved
 * edits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Text;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using QuanoLin.Common.TimeProg;
using QuanoLin.Mobile.Core;
using QuanoLin.Mobile.Core.Operations;
using QuanoLin.Mobile.Core.Services;
using QuanoLin.Mobile.Core.Services.CachePolicies;
using QuanoLin.Mobile.Entities;
using QuanoLin.Mobile.Entities.Repos;
using QuanoLin.Mobile.Infrastructure;
using QuanoLin.Mobile.Resources;
using UtilsLite;
using UtilsLite.Extensions;
using UtilsLite.Patterns;
using Android.Content;
using Android.Content.Res;
using UtilsLite.Droid;

namespace QuanoLin.Mobile.TimeProgramming
{
    /// <summary>
    /// Implements IBackPressedHandler so that Back leaves copy mode, and IBarCommandHandler so that
    /// the bar's reload command forces a fresh fetch.
    /// </summary>
    public class WeekProgPageFragment : PageFragmentBase, IBackPressedHandler, IBarCommandHandler
    {
        #region Constructors / Destructors

        #endregion

        #region Instance Methods

        /// <summary>
        /// Subscribes on every start, paired with the unsubscribes in _DoStopFragment. The plan is
        /// loaded and rendered only when swipeOccurred is true; otherwise the fragment just waits
        /// for database events.
        /// </summary>
        protected override async void _DoStartFragment(Android.OS.Bundle bundle, bool swipeOccurred)
        {
            // Added and changed entities go to the same handler, so a plan that arrives for the
            // first time and a plan that is refreshed are treated alike.
            Database._.EntityChanged += _Handle_Database_EntityAddedOrChanged;
            Database._.EntityAdded += _Handle_Database_EntityAddedOrChanged;
            
            if (swipeOccurred)
            {
                var curGatewayId = AppState.CurrentGatewayId;
                if (curGatewayId.IsNullOrBlank())
                {
                    // Returning here still leaves the database handlers subscribed.
                    return;
                }

                // A null result means nothing is cached yet: nothing is rendered here, and the
                // plan appears later through _Handle_Database_EntityAddedOrChanged.
                m_timeProg = Database._.TimeProgs.GetOrDefault(curGatewayId, null);
                if (m_timeProg != null)
                {
                    // The copy manager gets the new plan before Reset, so the reset works on the
                    // plan now on screen.
                    m_copyManager.WeeklyPlan(m_timeProg.WeeklyPlan);
                    m_copyManager.Reset();
                    _ShowMatchingScenarioNameOrSaveAsButton();
                }

                // Operation: reload time prog
                if (!OperationQueue._.AnyPendingOperations(op => op.Id == eOperationId.ReloadTimeProg))
                {
                    // Default cache policy; the bar's reload command uses AlwaysExpired instead.
                    // The check above stops a second reload from being queued while one is still
                    // pending.
                    OperationQueue._.Enqueue(
                        new ReloadTimeProgAsyncOperation(
                            AppState.TakeSnapshot(),
                            CacheExpirationPolicy.Default));
                }

                // Renders up to 10 times, 50 ms apart, until the renderer reports success; a
                // failing plan waits at most 10 × 50 = 500 ms in all. The loop is skipped when no
                // plan was found.
                const int c_maxTries = 10;
                const int c_tryDelayMs = 50;
                for (int i = 0; m_timeProg != null && i < c_maxTries; i++)
                {
                    m_renderer.RenderWeek(m_timeProg.WeeklyPlan);
                    if (m_renderer.RenderedSuccessfully)
                    {
                        break;
                    }
                    // Awaiting frees the thread between attempts instead of blocking it.
                    await Task.Delay(c_tryDelayMs);
                }
            }
        }

        /// <summary>
        /// Detaches the same handler from both events, so a stopped fragment no longer reacts to
        /// database changes.
        /// </summary>
        protected override void _DoStopFragment()
        {
            Database._.EntityChanged -= _Handle_Database_EntityAddedOrChanged;
            Database._.EntityAdded -= _Handle_Database_EntityAddedOrChanged;
        }

        protected override View _DoCreateView(LayoutInflater inflater, ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            // Inflate, sete typeface
            m_view = inflater.Inflate(Resource.Layout.weekprog_list_view, container, false);
            // With no gateway it returns the bare inflated view: the renderer, copy manager,
            // labels and button handlers are never set up.
            if (AppState.CurrentGatewayId.IsNullOrBlank())
            {
                Logger.WriteWarning("App was killed by Android");
                return m_view;
            }

            FontManager.SetTypefaceRecursive(m_view.FindViewById(Resource.Id.mainLayout));

            // Load layout map
            _FillDayLayoutMap();

            // Renderer and copy manager both hold m_dayLayoutMap, so _FillDayLayoutMap must run
            // before they are built.
            m_renderer = new WeeklyPlanRenderer(Resources, m_dayLayoutMap);
            m_copyManager = new CopyManager(Activity, m_renderer, m_dayLayoutMap);
            // These events switch between the copy panel and the edit panel.
            m_copyManager.CopyStarted += _Handle_CopyManager_CopyStarted;
            m_copyManager.CopyEnded += _Handle_CopyManager_CopyEnded;

            // Initialize timestamps HH:00
            _InitializeHourLabels();

            // Initialize days scheduled showers
            foreach (var item in m_dayLayoutMap)
            {
                // Each pass declares its own locals, so every click lambda below captures its own
                // day and button.
                var dayOfWeek = item.Key;
                var dayLayout = item.Value;
                // Set day of week abbr

                dayLayout.FindViewById<Button>(Resource.Id.button_day).Text = dayOfWeek.OneLetterDayOfWeek(SystemCulture.Current);

                // Attach callbacks
                var e1_btn = dayLayout.FindViewById<Button>(Resource.Id.Shower1Button);
                e1_btn.Click += (s, e) =>
                {
                    // The button's Tag carries the shower's time in minutes, which
                    // _EditShowersSingle uses to find the entry.
                    _EditShowersSingle(dayOfWeek, e1_btn);
                };
                var e2_btn = dayLayout.FindViewById<Button>(Resource.Id.Shower2Button);
                e2_btn.Click += (s, e) =>
                {
                    _EditShowersSingle(dayOfWeek, e2_btn);
                };
                // Tapping the day letter edits all showers of that day at once.
                dayLayout.FindViewById(Resource.Id.button_day).Click += (s, e) =>
                {
                    _EditDoubleShowers(dayOfWeek);
                };
                dayLayout.FindViewById<Button>(Resource.Id.AddButton).Click += (s, e) =>
                {
                    _AddShowers(dayOfWeek);
                };
            }

            // Clear and apply-copy both act only on the copy manager.
            m_view.FindViewById<Button>(Resource.Id.button_clear).Click += (s, e) =>
            {
                m_copyManager.Reset();
            };
            m_view.FindViewById<Button>(Resource.Id.button_copy_apply_copy).Click += (s, e) =>
            {
                m_copyManager.Apply();
            };

            m_lbNameScenario = m_view.FindViewById<TextView>(Resource.Id.weekprog_list_title);
            m_btnSaveTopBar = m_view.FindViewById<Button>(Resource.Id.topSaveNewScenarioButton);

            // Save, cancel, the scenario list and save-as-scenario all work on m_timeProg.
            m_view.FindViewById<Button>(Resource.Id.wprog_save_edit).Click += _Handle_ButtonSaveEdit_Click;
            m_view.FindViewById<Button>(Resource.Id.wprog_cancel).Click += _Handle_ButtonCancelEdit_Click;
            m_view.FindViewById<Button>(Resource.Id.btnview_scenarios).Click += _Handle_Scenarios_Click;
            m_btnSaveTopBar.Click += _Handle_ButtonSaveTop_Click;

            // Both edit panels start hidden until an edit or a copy shows one of them.
            _HideAllCancelApplyButtons();

            return m_view;
        }

        /// <summary>
        /// Goes together with IBarCommandHandler.OnCommand, which handles
        /// eBarCommand.ReloadPageData.
        /// </summary>
        public override bool SupportsReloadData => true;

        public override string PageTitle => Resources.GetString(Resource.String.WeekProg_Title);
        
		/// <summary>
		/// During a copy, Back cancels it and consumes the event, so the page stays open; otherwise
		/// args is left alone.
		/// </summary>
		void IBackPressedHandler.HandleBackPressed(UtilsLite.CancelEventArgs<Null> args)
		{
            if (m_copyManager.Copying)
            {
                m_copyManager.Reset();
                args.Cancel();
            }
        }

        /// <summary>
        /// Services resolved through Injectable and reached through the `_` member, as in
        /// Database._.
        /// </summary>
        public readonly Injectable<IDatabase> Database = new Injectable<IDatabase>();
        public readonly Injectable<ITimeProgService> TimeProgService = new Injectable<ITimeProgService>();
        public readonly Injectable<IDataSynchronizationEngine> DataSynchronizationEngine = new Injectable<IDataSynchronizationEngine>();
        public readonly Injectable<IAsyncOperationQueue> OperationQueue = new Injectable<IAsyncOperationQueue>();
        public readonly Injectable<IWheCalculatorFactory> WheCalculatorFactory = new Injectable<IWheCalculatorFactory>();
        public readonly Injectable<IScenarioService> ScenarioService = new Injectable<IScenarioService>();

        /// <summary>
        /// Thirteen labels mark the hours 00 to 24 in steps of two: label i shows i × 2, so i = 5
        /// shows "10" and the last, i = 12, shows "24".
        /// </summary>
        private void _InitializeHourLabels()
        {
            var labels = new LinearLayout[]
            {
                                    m_view.FindViewById<LinearLayout>(Resource.Id.linearLayout00),
                                    m_view.FindViewById<LinearLayout>(Resource.Id.linearLayout02),
                                    m_view.FindViewById<LinearLayout>(Resource.Id.linearLayout04),
                                    m_view.FindViewById<LinearLayout>(Resource.Id.linearLayout06),
                                    m_view.FindViewById<LinearLayout>(Resource.Id.linearLayout08),
                                    m_view.FindViewById<LinearLayout>(Resource.Id.linearLayout10),
                                    m_view.FindViewById<LinearLayout>(Resource.Id.linearLayout12),
                                    m_view.FindViewById<LinearLayout>(Resource.Id.linearLayout14),
                                    m_view.FindViewById<LinearLayout>(Resource.Id.linearLayout16),
                                    m_view.FindViewById<LinearLayout>(Resource.Id.linearLayout18),
                                    m_view.FindViewById<LinearLayout>(Resource.Id.linearLayout20),
                                    m_view.FindViewById<LinearLayout>(Resource.Id.linearLayout22),
                                    m_view.FindViewById<LinearLayout>(Resource.Id.linearLayout24)
            };
            for (int i = 0; i < labels.Length; i++)
            {
                var hourLabel = labels[i].FindViewById<TextView>(Resource.Id.textview00);
                hourLabel.Text = (i * 2).ToString("00");
                if (i == labels.Length - 1)
                {
                    // The last label has no following column, so its separator is removed.
                    labels[i].FindViewById<TextView>(Resource.Id.hourSeparator).Visibility = ViewStates.Gone;
                }
            }
        }

        /// <summary>
        /// Clears the map first, because Dictionary.Add throws on a duplicate key if the view is
        /// created again.
        /// </summary>
        private void _FillDayLayoutMap()
        {
            m_dayLayoutMap.Clear();
            var dayLayouts = new RelativeLayout[]
            {
                m_view.FindViewById<RelativeLayout>(Resource.Id.dayLayout1),
                m_view.FindViewById<RelativeLayout>(Resource.Id.dayLayout2),
                m_view.FindViewById<RelativeLayout>(Resource.Id.dayLayout3),
                m_view.FindViewById<RelativeLayout>(Resource.Id.dayLayout4),
                m_view.FindViewById<RelativeLayout>(Resource.Id.dayLayout5),
                m_view.FindViewById<RelativeLayout>(Resource.Id.dayLayout6),
                m_view.FindViewById<RelativeLayout>(Resource.Id.dayLayout7)
            };
            // Weekdays are sorted by mapper.MappedValue, which is built from the culture's first
            // day of week. dayLayout1 therefore gets whichever day sorts first, and so on through
            // dayLayout7.
            var mapper = new DayOfWeekMapper(SystemCulture.Current.DateTimeFormat.FirstDayOfWeek);
            int i = 0;
            // The seven enum values match the seven layouts, so i runs from 0 to 6.
            foreach (var day in EnumHelper<DayOfWeek>.Values.OrderBy(mapper.MappedValue))
            {
                m_dayLayoutMap.Add(day, dayLayouts[i]);
                i++;
            }
        }

        /// <summary>
        /// Finds a stored scenario equal to the current plan and shows its name. If none matches,
        /// it shows the save-as-scenario button instead, unless the plan counts as empty. The
        /// lookup runs on the calling thread and the view changes are posted to the UI thread.
        /// </summary>
        private void _ShowMatchingScenarioNameOrSaveAsButton()
        {
            // Name
            Scenario matchingScenario = Database._.Scenarios.Matching(m_timeProg.WeeklyPlan).FirstOrDefault();
            Activity.RunOnUiThread(() =>
            {
                if (matchingScenario == null)
                {
                    Plant plant = Database._.Plants.Get(AppState.CurrentGatewayId);
                    bool isSeWhe = plant.WheType == eWheType.WheEs;
                    // WheEs plants pass their minimum temperature to IsEmpty; all other types pass
                    // -1.
                    var minTemp = isSeWhe ? plant.GetMinTemperature() : -1;
                    var isDefault = m_timeProg.WeeklyPlan.IsEmpty(minTemp);

                    // An empty plan hides the button with Invisible, which keeps its space, while
                    // the name label collapses with Gone.
                    m_btnSaveTopBar.Visibility = !isDefault ? ViewStates.Visible : ViewStates.Invisible;
                    m_lbNameScenario.Visibility = ViewStates.Gone;
                }
                else
                {
                    var name = matchingScenario.Name;
                    // The two reserved preset names are replaced by localized resource texts; any
                    // other name is shown as stored.
                    switch (name)
                    {
                        case "__Preset1__":
                            name = Resources.GetText(Resource.String.WeekProg_DefaultProg);
                            break;
                        case "__Preset2__":
                            name = Resources.GetText(Resource.String.WeekProg_Disinfect);
                            break;
                    }

                    m_lbNameScenario.Text = name;
                    m_btnSaveTopBar.Visibility = ViewStates.Gone;
                    m_lbNameScenario.Visibility = ViewStates.Visible;
                }
            });
        }

        private void _ShowCancelApplyCopyButtons()
        {
            // Hides both panels first, so only the copy panel is left visible.
            _HideAllCancelApplyButtons();
            m_view.FindViewById(Resource.Id.pnlapply_copy).Visibility = ViewStates.Visible;
        }

        private void _ShowCancelApplyButtons()
        {
            // Same pattern as above, leaving only the edit panel visible.
            _HideAllCancelApplyButtons();
            m_view.FindViewById(Resource.Id.pnlapply).Visibility = ViewStates.Visible;
        }

        private void _HideAllCancelApplyButtons()
        {
            // Posted through RunOnUiThread so that callers on other threads can hide the panels
            // too.
            Activity.RunOnUiThread(() =>
            {
                m_view.FindViewById(Resource.Id.pnlapply).Visibility = ViewStates.Gone;
                m_view.FindViewById(Resource.Id.pnlapply_copy).Visibility = ViewStates.Gone;
            });
		}

        /// <summary>
        /// Opens the popup on a new entry and adds it to the day on OK. Like the other edit entry
        /// points, it does nothing while a copy is in progress.
        /// </summary>
        private void _AddShowers(DayOfWeek dayOfWeek)
        {
            if (m_copyManager.Copying)
            {
                return;
            }
            
            ScheduledShowers[] timeOfDayEditArr = new ScheduledShowers[]
            {
                new ScheduledShowers
                {
                    // The new entry starts as one shower at 12:00.
                    Quantity = 1,
                    TimeOfDay = TimeSpan.FromHours(12)
                },
            }.ToArray();
            // The popup reaches the array through this registry handle. The callback reads
            // timeOfDayEditArr itself rather than the result intent, so the popup's changes come
            // back through the registered array. The handle is disposed whether or not the result
            // is OK.
            var handle = TempDataRegistry.Register(timeOfDayEditArr);
            var intent = _GetProgrammingPopUpIntent(dayOfWeek, handle, true);
            Activity.MyStartActivityForResult(
                intent,
                (result, data, activity) =>
                {
                    if (result == Android.App.Result.Ok)
                    {
                        m_dirty = true;
                        var dayPlan = m_timeProg.WeeklyPlan[dayOfWeek];
                        // Removes any entry already at the chosen time, so a day holds at most one
                        // entry per time of day and the new one replaces it.
                        dayPlan.RemoveWhere(x => x.TimeOfDay == timeOfDayEditArr[0].TimeOfDay);
                        var plant = Database._.Plants.Get(AppState.CurrentGatewayId);
                        // Setpoint-based types always keep the new entry. Other types keep it only
                        // with a quantity above 0, so confirming with quantity 0 adds nothing and
                        // only removes what was at that time.
                        if (WheTypeHelper.UseTemperatureAsSetpoint(AppState.WheType)) 
                        {
                            dayPlan.Add(timeOfDayEditArr[0]);
                        }
                        else
                        {
                            if (timeOfDayEditArr[0].Quantity > 0) dayPlan.Add(timeOfDayEditArr[0]);
                        }
                        m_renderer.RenderDay(dayOfWeek, dayPlan);

                        // The plan now differs from the saved one, so the save/cancel panel is
                        // shown and the scenario label is recomputed.
                        _ShowCancelApplyButtons();
                        _ShowMatchingScenarioNameOrSaveAsButton();
                    }

                    handle.Dispose();
                });
        }

        /// <summary>
        /// Setpoint-based types open SeProgrammingPopupActivity, which also gets
        /// EnableToggleButtons; all others open ProgrammingPopupActivity. Both receive the add
        /// flag, the day's enum name (for example "Monday") and the handle to the edited array.
        /// </summary>
        private Intent _GetProgrammingPopUpIntent(DayOfWeek dayOfWeek, TempDataRegistry.Handle<ScheduledShowers[]> handle, bool isAdd, bool enableToggleButtons = false)
        {
            Intent intent;
            if (WheTypeHelper.UseTemperatureAsSetpoint(AppState.WheType))
            {
                // SE    /// /// /// /// ///
                intent = new Intent(m_view.Context, typeof(SeProgrammingPopupActivity));
                intent.PutExtra("Adding", isAdd);
                intent.PutExtra("EnableToggleButtons", enableToggleButtons);
                intent.PutExtra("DayOfWeek", dayOfWeek.ToString());
                intent.PutExtra("ScheduledShowersArray", handle);
            }
            else
            {
                // Others
                intent = new Intent(m_view.Context, typeof(ProgrammingPopupActivity));
                intent.PutExtra("Adding", isAdd);
                intent.PutExtra("DayOfWeek", dayOfWeek.ToString());
                intent.PutExtra("ScheduledShowersArray", handle);
            }

            return intent;
        }

        /// <summary>
        /// Precondition: the button's Tag holds a boxed int of minutes, for example 390 for 06:30,
        /// and the day must contain an entry at that time, or First throws.
        /// </summary>
        private void _EditShowersSingle(DayOfWeek dayOfWeek, View button)
        {
            if (m_copyManager.Copying)
            {
                return;
            }
            
            var timeOfDay = TimeSpan.FromMinutes((int)(button.Tag));

            // The entry is cloned, so the live plan is changed only on OK; a cancelled popup
            // leaves it as it was.
            ScheduledShowers[] timeOfDayEditArr = new ScheduledShowers[]
            {
                m_timeProg.WeeklyPlan[dayOfWeek].First(x => x.TimeOfDay == timeOfDay).Clone()
            }.ToArray();
            var handle = TempDataRegistry.Register(timeOfDayEditArr);

            var intent = _GetProgrammingPopUpIntent(dayOfWeek, handle, isAdd: false);
            Activity.MyStartActivityForResult(
                intent,
                (result, data, activity) =>
                {
                    if (result == Android.App.Result.Ok)
                    {
                        m_dirty = true;
                        var dayPlan = m_timeProg.WeeklyPlan[dayOfWeek];
                        // Removes the entry at its old time and then anything at its possibly new
                        // time. Moving 06:30 to 07:00 thus drops both the old 06:30 entry and any
                        // existing 07:00 entry before the edited one is added.
                        dayPlan.RemoveWhere(x => x.TimeOfDay == timeOfDay);
                        var plant = Database._.Plants.Get(AppState.CurrentGatewayId);

                        dayPlan.RemoveWhere(x => x.TimeOfDay == timeOfDayEditArr[0].TimeOfDay);
                        if (WheTypeHelper.UseTemperatureAsSetpoint(AppState.WheType))
                        {
                            // Setpoint-based types keep quantities of 0 and up, so -1 deletes the
                            // entry; other types need more than 0, so 0 deletes it.
                            if (timeOfDayEditArr[0].Quantity > -1) dayPlan.Add(timeOfDayEditArr[0]);
                        }
                        else
                        {
                            if (timeOfDayEditArr[0].Quantity > 0) dayPlan.Add(timeOfDayEditArr[0]);
                        }
                        
                        m_renderer.RenderDay(dayOfWeek, dayPlan);
                        _ShowMatchingScenarioNameOrSaveAsButton();
                        _ShowCancelApplyButtons();
                    }
                    handle.Dispose();
                });
        }

        /// <summary>
        /// Edits the whole day: every entry, cloned and sorted by time, goes to the popup. On OK
        /// the day is rebuilt from the edited array.
        /// </summary>
        private void _EditDoubleShowers(DayOfWeek dayOfWeek)
        {
            if (m_copyManager.Copying)
            {
                return;
            }
            
            ScheduledShowers[] timeOfDayEditArr = m_timeProg.WeeklyPlan[dayOfWeek].OrderBy(x => x.TimeOfDay).Select(x => x.Clone()).ToArray();
            var handle = TempDataRegistry.Register(timeOfDayEditArr);
            var intent = _GetProgrammingPopUpIntent(dayOfWeek, handle, isAdd: false);
            Activity.MyStartActivityForResult(
                intent,
                (result, data, activity) =>
                {
                    if (result == Android.App.Result.Ok)
                    {
                        m_dirty = true;
                        var dayPlan = m_timeProg.WeeklyPlan[dayOfWeek];
                        // Clearing first means entries removed in the popup, or filtered out below
                        // by quantity, disappear from the day.
                        dayPlan.Clear();
                        var plant = Database._.Plants.Get(AppState.CurrentGatewayId);

                        if (WheTypeHelper.UseTemperatureAsSetpoint(AppState.WheType))
                        {
                            dayPlan.AddRange(timeOfDayEditArr.Where(x => x.Quantity > -1));
                        }
                        else
                        {
                            dayPlan.AddRange(timeOfDayEditArr.Where(x => x.Quantity > 0));
                        }

                        m_renderer.RenderDay(dayOfWeek, dayPlan);
                        _ShowMatchingScenarioNameOrSaveAsButton();
                        _ShowCancelApplyButtons();
					}
                    handle.Dispose();
                });
        }

        private void _Handle_ButtonSaveEdit_Click(object sender, EventArgs e)
        {
            // Saving hides the panels, clears m_dirty so database updates are accepted again, and
            // queues the upload of the current plan.
            Action saveTimeProg = () =>
            {
                _HideAllCancelApplyButtons();
                m_dirty = false;
                OperationQueue._.Enqueue(new SetTimeProgAsyncOperation(AppState.TakeSnapshot(), m_timeProg.WeeklyPlan));
            };

            // If setpoints are too close together the user must confirm; cancelling the dialog
            // keeps the edits and the panel as they are.
            if ( TimeProgService._.AnySetpointTooCloseTogether(m_timeProg) )
            {
                string msg = Resources.GetString(Resource.String.WeekProg_TooCloseWarning);
                MessageBox.ShowConfirm(
                    Context,
                    msg: msg,
                    onConfirm: saveTimeProg,
                    title: Resources.GetString(Resource.String.WeekProg_WarningTitle),
                    okText: Resources.GetString(Resource.String.WeekProg_OK),
                    cancelText: Resources.GetString(Resource.String.WeekProg_Cancel));
            }
            else
            {
                saveTimeProg();
            }
        }

        /// <summary>
        /// Discards the in-memory edits by reloading the plan from the database and re-rendering
        /// every day.
        /// </summary>
        private void _Handle_ButtonCancelEdit_Click(object sender, EventArgs e)
        {
            m_dirty = false;
            m_timeProg = Database._.TimeProgs.GetOrDefault(AppState.CurrentGatewayId, null);
            // The copy manager must get the reloaded plan, or it would keep working on the
            // discarded one.
            m_copyManager.WeeklyPlan(m_timeProg.WeeklyPlan);

            var plan = m_timeProg.WeeklyPlan;
            foreach (var item in m_dayLayoutMap)
            {
                var dayOfWeek = item.Key;
                m_renderer.RenderDay(dayOfWeek, plan[dayOfWeek]);
            }

            _HideAllCancelApplyButtons();
            _ShowMatchingScenarioNameOrSaveAsButton();
        }

        /// <summary>
        /// Opens the save-as-scenario screen with the current plan; after OK the label is
        /// recomputed so the new scenario's name can replace the button.
        /// </summary>
        private void _Handle_ButtonSaveTop_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(Activity, typeof(SaveScenarioActivity));
            var handle = TempDataRegistry.Register(m_timeProg.WeeklyPlan);
            intent.PutExtra("WeeklyPlan", handle);
            Activity.MyStartActivityForResult(
                intent,
                (result, data, activity) =>
                {
                    if (result == Android.App.Result.Ok)
                    {
                        _ShowMatchingScenarioNameOrSaveAsButton();
                    }
                });
        }

        /// <summary>
        /// Applies a scenario picked in ScenariosActivity to the current plan; the result is an
        /// unsaved edit like any other.
        /// </summary>
        private void _Handle_Scenarios_Click(object sender, EventArgs e)
        {
            if (m_copyManager.Copying)
            {
                return;
            }
            
            Intent intent = new Intent(Activity, typeof(ScenariosActivity));
            var handle = TempDataRegistry.Register(m_timeProg.WeeklyPlan);
            intent.PutExtra("WeeklyPlan", handle);
            Activity.MyStartActivityForResult(
                intent,
                (result, data, activity) =>
                {
                    // The handle is released first, on every result.
                    handle.Dispose();
                    if (result == Android.App.Result.Ok)
                    {
                        m_dirty = true;
                        // The picked scenario comes back as a key under "ResultScenario" and is
                        // looked up in the database.
                        string resultScenario = data.GetStringExtra("ResultScenario");
                        Scenario scenario = Database._.Scenarios.Get(resultScenario);
                        ScenarioService._.Apply(scenario, m_timeProg);
                        // The copy manager is pointed at the changed plan before the whole week is
                        // re-rendered.
                        m_copyManager.WeeklyPlan(m_timeProg.WeeklyPlan);
                        m_renderer.RenderWeek(m_timeProg.WeeklyPlan);
                        _ShowCancelApplyButtons();
                    }
                    // Runs on every result, so the label matches the plan even when the dialog was
                    // cancelled.
                    _ShowMatchingScenarioNameOrSaveAsButton();
                });
        }

        /// <summary>
        /// While copying, only the copy panel is shown, and the scenario name and save button are
        /// hidden.
        /// </summary>
        private void _Handle_CopyManager_CopyStarted(object sender, EventArgs e)
        {
            _ShowCancelApplyCopyButtons();
            m_btnSaveTopBar.Visibility = ViewStates.Gone;
            m_lbNameScenario.Visibility = ViewStates.Invisible;
        }

        /// <summary>
        /// e.Value reports whether the copy changed the plan, and once m_dirty is set it stays set.
        /// For example, m_dirty false with e.Value true gives true and shows the edit panel; false
        /// with false leaves every panel hidden.
        /// </summary>
        private void _Handle_CopyManager_CopyEnded(object sender, EventArgs<bool> e)
        {
            m_dirty = m_dirty || e.Value;
            _ShowMatchingScenarioNameOrSaveAsButton();
            _HideAllCancelApplyButtons();
            if (m_dirty)
            {
                _ShowCancelApplyButtons();
            }
        }

        private void _Handle_Database_EntityAddedOrChanged(object sender, EventArgs<IEntity> e)
        {
            // Unsaved edits take priority: database updates are dropped until save or cancel
            // clears m_dirty.
            if (m_dirty)
            {
                return;
            }
            var timeProg = e.Value as Entities.TimeProg;
            // Only time programs of the current gateway replace the shown plan; other entities are
            // ignored.
            if (timeProg != null && timeProg.GatewayId == AppState.CurrentGatewayId)
            {
                m_timeProg = timeProg;
                m_copyManager.WeeklyPlan(timeProg.WeeklyPlan);
                _ShowMatchingScenarioNameOrSaveAsButton();
                // Rendering is posted to the UI thread, as is the label update inside
                // _ShowMatchingScenarioNameOrSaveAsButton.
                Activity.RunOnUiThread(() => m_renderer.RenderWeek(timeProg.WeeklyPlan));
            }
        }

        /// <summary>
        /// Handles only ReloadPageData and returns true for it. It queues a reload with
        /// AlwaysExpired so cached data is bypassed, unless a reload is already pending.
        /// </summary>
        bool IBarCommandHandler.OnCommand(eBarCommand command)
        {
            if (command == eBarCommand.ReloadPageData)
            {
                // Operation: reload time prog
                if (!OperationQueue._.AnyPendingOperations(op => op.Id == eOperationId.ReloadTimeProg))
                {
                    OperationQueue._.Enqueue(
                        new ReloadTimeProgAsyncOperation(
                            AppState.TakeSnapshot(),
                            CacheExpirationPolicy.AlwaysExpired));
                }
                return true;
            }
            return false;
        }

        private CopyManager m_copyManager;
        private Button m_btnSaveTopBar;
        private TextView m_lbNameScenario;
        private View m_view;
        /// <summary>
        /// True while the plan holds changes not yet sent: set by edits, scenario apply and copies;
        /// cleared by save and cancel.
        /// </summary>
        private bool m_dirty;
        /// <summary>
        /// The plan being shown; edits change it in place.
        /// </summary>
        private TimeProg m_timeProg;
        /// <summary>
        /// One row layout per weekday, in display order.
        /// </summary>
        private readonly Dictionary<DayOfWeek, RelativeLayout> m_dayLayoutMap =
            new Dictionary<DayOfWeek, RelativeLayout>(7);
        private IWeeklyPlanRenderer m_renderer;
        #endregion
    }
}
