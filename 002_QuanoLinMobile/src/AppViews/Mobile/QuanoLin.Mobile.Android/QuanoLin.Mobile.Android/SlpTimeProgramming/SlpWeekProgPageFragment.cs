/*
 * Shows and edits the weekly time program of the current gateway as seven day timebars, plus
 * comfort and economy temperature labels, a matching-scenario label or "save as" button, and a
 * save/cancel workbar. The working program is held in m_timeProg, taken first from the packed plan
 * in MyState and otherwise from the database. Day edits, the temperature editor, the scenarios
 * dialog and the copy manager all change it locally: they set ProgDirty or TempDirty and show the
 * workbar. Save runs slice, bus-error and connectivity checks before queueing the set operation
 * through the delegate, and cancel discards the edits. Database change events refresh the page
 * only while nothing of that kind is dirty. They are subscribed in _DoStartFragment and
 * unsubscribed in _DoStopFragment.
 */
extern alias core;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Android.OS;
using Android.Views;
using Android.Content;
using Android.Util;
using Android.Widget;
using Android.Support.V4.App;
using Android.Support.V4.View;

using JetBrains.Annotations;

using UtilsLite;
using UtilsLite.Extensions;
using UtilsLite.Diagnostics;
using UtilsLite.Patterns;
using UtilsLite.Droid;
using UtilsLite.Logging.Droid;

using BrineNex.Common.TimeProg;

using QuanoLin.Mobile.Core;
using QuanoLin.Mobile.Core.Services;
using QuanoLin.Mobile.Core.Services.CachePolicies;
using QuanoLin.Mobile.Core.Operations;
using QuanoLin.Mobile.Infrastructure;
using QuanoLin.Mobile.Entities;
using QuanoLin.Mobile.Entities.Repos;
using QuanoLin.Mobile.Repositories.SQLiteDb;

using DayOfWeek=System.DayOfWeek;
using NumericVariable=QuanoLin.Mobile.Entities.NumericVariable;

namespace QuanoLin.Mobile.SlpTimeProgramming
{
	public class SlpWeekProgPageFragment : PageFragmentBase<SlpWeekProgPageFragment.MyState>,
		IBarCommandHandler,
		IWeekProgPageFragment
	{
		#region Construction & Disposal

		public SlpWeekProgPageFragment() { }

	    #endregion

		#region IWeekProgPageFragment implementation

	    Android.Content.Res.Resources IWeekProgPageFragment.Resources
	    {
	        get { return Resources; }
	    }

	    #endregion

		#region Public properties

		public readonly Injectable<core::QuanoLin.Mobile.Core.Operations.IAsyncOperationQueue> OperationQueue=new Injectable<core::QuanoLin.Mobile.Core.Operations.IAsyncOperationQueue>();
		public readonly Injectable<IDatabase> Database=new Injectable<IDatabase>();
		public readonly Injectable<ISlpTimeProgService> TimeProgService=new Injectable<ISlpTimeProgService>();

		#endregion

	    #region Private methods

	    /// <summary>
	    /// Touches views directly without marshalling, so it must be called on the UI thread,
	    /// unlike _HideCancelApplyButtons, which posts its work. The text argument becomes the
	    /// label of the save button.
	    /// </summary>
	    private void _ShowCancelApplyButtons(string textButton)
	    {
	        var btn = ((TextView) RootView.FindViewById<Button>(Resource.Id.BtnWorkbarButtonSaveEdit));

            btn.Text = textButton;
            RootView.FindViewById(Resource.Id.RLayoutWorkbar_EditTime).Visibility = ViewStates.Visible;
        }

	    private void _HideCancelApplyButtons()
	    {
	        Activity.RunOnUiThread(() =>
	        {
	            // Invisible rather than Gone keeps the workbar's layout space reserved, so the
	            // rest of the page does not shift when the bar appears.
	            RootView.FindViewById(Resource.Id.RLayoutWorkbar_EditTime).Visibility = ViewStates.Invisible;
	        });
	    }

	    /// <summary>
	    /// The scenario query runs on the calling thread, and only the view update is marshalled.
	    /// If the fragment is detached (Activity is null), nothing is done.
	    /// </summary>
	    private void _ShowMatchingScenarioNameOrSaveAsButton()
	    {
            var activity = Activity;
            if (activity == null)
                return;

	        SlpScenario scenario = Database._.SlpScenarios.Matching(m_timeProg.WeeklyPlan).FirstOrDefault();

	        activity.RunOnUiThreadIfRequired(() =>
	        {
	            if (scenario == null)
	            {
	                _ShowScenarioNameOrSaveAsButton(string.Empty);
	                return;
	            }

	            string scenarioName = scenario.Name;
	            // The two reserved internal names are shown as localized text. Any other scenario
	            // name is displayed exactly as stored.
	            switch (scenarioName)
	            {
	                case "__Daily__":
	                    scenarioName = Resources.GetText(Resource.String.SlpDaily);
	                    break;
	                case "__Night__":
	                    scenarioName = Resources.GetText(Resource.String.SlpNight);
	                    break;
	            }

	            _ShowScenarioNameOrSaveAsButton(scenarioName);
	        });
	    }

	    private void _ShowScenarioNameOrSaveAsButton(string scenarioName)
	    {
	        var saveAsBtn = this.FindViewById<Button>(Resource.Id.BtnWeekProgSaveAsMyScenario);
	        var customScenarioLbl = this.FindViewById<TextView>(Resource.Id.TVScenarios);
            
	        // A blank name means no stored scenario matches the plan. In that case "save as" is
	        // offered, unless the plan is empty, where there is nothing worth saving.
	        if (scenarioName.IsNullOrBlank(true))
	        {
	            saveAsBtn.Visibility = m_timeProg.WeeklyPlan.IsEmpty() ? ViewStates.Gone : ViewStates.Visible;
	            customScenarioLbl.Visibility = ViewStates.Gone;
	        }
	        else
	        {
	            saveAsBtn.Visibility = ViewStates.Gone;
	            customScenarioLbl.Visibility = ViewStates.Visible;
	        }

	        // The label text is set in both branches, so when it is hidden it holds an empty
	        // string rather than a stale scenario name.
	        customScenarioLbl.Text = scenarioName; 
	    }

        private void _RefreshTimebars()
        {
            // Each day key returned here must exist in m_timebarMap. _DoCreateView fills the map
            // with one fragment for every DayOfWeek value, so the lookup cannot miss once the view
            // exists.
            foreach (var timebarPair in m_timeProg.WeeklyPlan.DailyPlans(SystemCulture.Current.DateTimeFormat.FirstDayOfWeek))
            {
                DayOfWeek dayOfWeek = timebarPair.Key;
                DailyPlan dailyPlan = timebarPair.Value;
                m_timebarMap[dayOfWeek].Redraw(dailyPlan);
            }
        }

	    private int _ConvertPixelsToDp(float pixelValue)
	    {
	        // Truncates toward zero. For example, 151 px at density 2.0 gives 75.5 and returns 75
	        // dp.
	        float dp = pixelValue / Resources.DisplayMetrics.Density;
	        return (int) dp;
	    }

	    private int _ConvertDpToPixel(float dpValue)
	    {
	        // Also truncates. For example, 22 dp at density 2.75 gives 60.5 and returns 60 px.
	        float px = dpValue*Resources.DisplayMetrics.Density;
	        return (int) px;
	    }

	    private void _ShowSaveCancelBar(string saveText)
	    {
	        _ShowCancelApplyButtons(saveText);
	    }

	    private void _HideSaveCancelBar()
	    {
	        _HideCancelApplyButtons();
	    }

        private void _RefreshUI()
        {
            // A non-null m_timeProg holds unsaved local edits and is kept. Only after _ResetDirty
            // has nulled it is the program re-read from the database.
            m_timeProg = m_timeProg ?? Database._.SlpTimeProgs.GetOrDefault(AppState.CurrentGatewayId);
            _RefreshTimebars();
            _RefreshTemperatures();

            _ShowMatchingScenarioNameOrSaveAsButton();

            // The copy manager is handed the plan again on each refresh, so it always works on the
            // same object the timebars draw.
            m_copyManager.WeeklyPlan(m_timeProg.WeeklyPlan);
        }

	    private void _RefreshTemperatures()
	    {
	        m_delegate.RefreshTemperatures();
	    }

	    private void _OnSaveCommand()
	    {
            // While a copy is in progress, this press only applies the copy and marks the program
            // dirty. Submitting to the gateway needs a further press of save.
            if (m_copyManager.Copying)
            {
                _State.ProgDirty = true;
                _ShowSaveCancelBar(Resources.GetString(Resource.String.CopyStarted));

                m_copyManager.Apply();
                return;
            }

	        void ContinueSaving()
	        {
	            // Any blocking bus error on the current gateway aborts the save with a warning.
	            // The dirty flags are left set, so the edits stay pending.
	            if (Database._.BusErrors.Where(AppState.CurrentGatewayId).Where(x => x.IsBlocking).Any())
	            {
	                MessageBox.ShowWarning(Activity,
	                    Android.App.Application.Context.Resources.GetString(Resource.String.global_str_communication_error),
	                    null);
	                return;
	            }

	            // Demo mode skips the connectivity requirement; otherwise an unreachable internet
	            // stops the save.
	            if (! (ConnectivityChecker._.IsInternetReachable() || AppState.DemoMode))
	            {
	                MessageBox.ShowInfo(Activity,
	                    Android.App.Application.Context.Resources.GetString(Resource.String.NoInternetConnectivityMessage),
	                    null);
	                return;
	            }

	            if (!m_delegate.CanSubmitTimeProg())
	                return;

                var op = m_delegate.CreateSetTimeProgAsyncOperation();
                OperationQueue._.Enqueue(op);

	            // Clearing state after queueing makes the next refresh read the program back from
	            // the database instead of the local copy.
	            _ResetDirty();
	            _HideSaveCancelBar();
	        }

	        // Only a stored value of exactly 1 enables slice splitting; every other value is
	        // treated as disabled. The setting is read when save is pressed, before the slice
	        // check runs.
	        var sliceSplittingEnabled = Database._.PlantSettings.Get(AppState.CurrentGatewayId,
                ePlantSettingId.SliceSplitStatus).Value == 1;

	        void CheckSlices()
	        {
	            // If slices are too close together, saving continues only when the user confirms
	            // the dialog. Declining passes null as the action, so the edits stay dirty and
	            // nothing is queued.
	            if (TimeProgService._.AnySliceTooCloseTogether(m_timeProg, sliceSplittingEnabled, _State.ComfortTemp))
	            {
	                string message;
	                if (sliceSplittingEnabled)
	                    message = Resources.GetText(Resource.String.InvalidTimeTableDetailed_SlpSmartStart);
	                else
	                    message = Resources.GetText(Resource.String.InvalidTimeTableDetailed);

	                MessageBox.ShowConfirm(Activity, message, ContinueSaving, null);
	                return;
	            }

	            ContinueSaving();
	        }


	        CheckSlices();
	    }

	    /// <summary>
	    /// Nulls both the working program and the packed copy in MyState, so both _RefreshUI and a
	    /// later LoadTimeProg fall back to the database. The temperatures themselves are not reset
	    /// here. RefreshTemperatures reloads them once TempDirty is false.
	    /// </summary>
	    private void _ResetDirty()
	    {
	        m_timeProg = null;
	        _State.SerializablePlan = null;
	        _State.ProgDirty = false;
	        _State.TempDirty = false;
	    }

	    private void _OnCancelCommand()
	    {
            // During a copy, cancel only aborts the copy through Reset(true); any earlier pending
            // edits are untouched.
            if (m_copyManager.Copying)
            {                
                m_copyManager.Reset(true);
                return;
            }

	        // Confirmation is asked only when something is dirty. Confirming discards all edits
	        // and reloads from the database; declining leaves edits and workbar as they are.
	        if (_State.ProgDirty || _State.TempDirty)
	        {
	            string title = Android.App.Application.Context.Resources.GetString(Resource.String.PendingChangesTitle),
	                   btn1 = Android.App.Application.Context.Resources.GetString(Resource.String.PendingChangesYes),
	                   btn2 = Android.App.Application.Context.Resources.GetString(Resource.String.PendingChangesNo);

	            string message = Android.App.Application.Context.Resources.GetString(Resource.String.DiscardChangesMessage);

	            MessageBox.ShowConfirm(Activity, message, () =>
	            {
	                _ResetDirty();
	                _RefreshUI();
	                _HideSaveCancelBar();
	            }
	                , title, btn1, btn2);
	        }
	        else
	            _HideSaveCancelBar();
	    }

	    private void _EditDay(DayOfWeek dayOfWeek)
	    {
            // Day editing is blocked while a copy is in progress, because taps on the timebars
            // then belong to the copy gesture.
            if (m_copyManager.Copying)
                return;

	        var intent = new Intent(Activity, typeof(DayProgActivity));

	        DailyPlan selectedDailyPlan = m_timeProg.WeeklyPlan[dayOfWeek].Clone();

            // The day plan travels as a registry handle string, and the day as its enum name.
            // _OnEditDayCompleted reads both back from the result intent.
            intent.PutExtra("dayPlan", TempDataRegistry.Register(selectedDailyPlan));
	        intent.PutExtra("dayOfWeek", dayOfWeek.ToString());

	        _StartActivityForResult(intent, _OnEditDayCompleted);
	    }

	    /// <summary>
	    /// This is static and finds the page through the pager activity instead of capturing a
	    /// fragment instance. The using block disposes the registry handle on every path, including
	    /// a cancelled result or a different current page.
	    /// </summary>
	    private static void _OnEditDayCompleted(Android.App.Result result, Intent outIntent, Android.App.Activity activity)
	    {
            using (var handle = (TempDataRegistry.Handle<DailyPlan>) outIntent.GetStringExtra("dayPlan"))
            {
                var page = ((IPagerActivity) activity).CurrentPage() as SlpWeekProgPageFragment;
                if (page == null)
                    return;
                
                if (result == Android.App.Result.Ok)
                {
                    var dayOfWeek = EnumHelper<DayOfWeek>.Parse(outIntent.GetStringExtra("dayOfWeek"));
                    page._OnEditDayCompleted(dayOfWeek, handle.GetObject());
                }
            }
	    }

	    /// <summary>
	    /// The returned plan replaces the day in m_timeProg. It is only sent to the gateway on a
	    /// later save.
	    /// </summary>
	    private void _OnEditDayCompleted(DayOfWeek dayOfWeek, DailyPlan dailyPlan)
	    {
	        _State.ProgDirty = true;
	        _ShowSaveCancelBar(Resources.GetString(Resource.String.CopyStarted));

	        m_timeProg.WeeklyPlan[dayOfWeek] = dailyPlan;
            _RefreshTimebars();
            _ShowMatchingScenarioNameOrSaveAsButton();
	    }

	    private void _Handle_Temperature_Click(object sender, EventArgs e)
	    {
            var intent = new Intent(Activity, typeof(ProgTempTuningActivity));
	        // Both temperature labels share this handler; the sender's identity selects which
	        // temperature is edited.
	        bool isEconomyTemp = sender == m_economyTextView;
            intent.PutExtra("IsEconomyTemp", isEconomyTemp);

            m_delegate.FillEditTemperatureIntent(intent, isEconomyTemp);

	        _StartActivityForResult(intent, _OnEditTemperatureCompleted);
	    }

	    private static void _OnEditTemperatureCompleted(Android.App.Result result, Intent data, Android.App.Activity activity)
	    {
	        var page = ((IPagerActivity) activity).CurrentPage() as SlpWeekProgPageFragment;
	        if (page == null)
	            return;
            
	        bool isEconomyTemp = data.GetBooleanExtra("IsEconomyTemp", false);
            // A missing "Result" extra yields the default -1, which converts to decimal -1 and
            // means the editor returned no value. In that case the callback does nothing.
            decimal tempResult=(decimal) data.GetDoubleExtra("Result", -1f);

            if (tempResult == decimal.MinusOne)
                return;
            // TempDirty is set only for an Ok result, so a cancelled editor leaves the page
            // unchanged.
            if (result == Android.App.Result.Ok)
	        {
	            page._State.TempDirty = true;
	            page._OnEditTemperatureCompleted(tempResult, isEconomyTemp);
	        }
	    }

	    /// <summary>
	    /// Updates the stored temperature in MyState and its label only. The gateway receives it
	    /// with the next successful save through CreateSetTimeProgAsyncOperation.
	    /// </summary>
	    private void _OnEditTemperatureCompleted(decimal temperature, bool isEconomyTemp)
	    {
	        _ShowSaveCancelBar(Resources.GetString(Resource.String.CopyStarted));

	        if (isEconomyTemp)
	        {
	            _State.EconomyTemp = temperature;
	            m_economyTextView.Text = UIHelper.FormatTemperature(temperature);
	        }
	        else
            {
                _State.ComfortTemp = temperature;
	            m_comfortTextView.Text = UIHelper.FormatTemperature(temperature);
	        }
	    }

        private void _Handle_Scenarios_Click(object sender, EventArgs e)
        {
            // GetLocationInWindow fills x and y; only the y coordinate (loc[1]) and the button
            // height are passed on, so the dialog can be placed relative to the button.
            int[] loc = new int[2];
            this.FindViewById<Button>(Resource.Id.BtnWeekProgScenariosMenu).GetLocationInWindow(loc);
            int height = this.FindViewById<Button>(Resource.Id.BtnWeekProgScenariosMenu).Height;

            var activityContext = new ContextThemeWrapper(Activity, Resource.Style.GrayTheme);
            var dlg = ScenariosDialog.Create(Activity, activityContext, loc[1], height, m_timeProg.WeeklyPlan);
            // The dialog is disposed on every dismissal. Only an OK dismissal marks the program
            // dirty and redraws the bars from m_timeProg.WeeklyPlan.
            dlg.DismissEvent += (o, args) =>
            {
                if (dlg.OkPressed)
                {
                    _State.ProgDirty = true;
                    _RefreshTimebars();
                    _ShowSaveCancelBar(Resources.GetString(Resource.String.CopyStarted));
                    _ShowMatchingScenarioNameOrSaveAsButton();
                }

                dlg.Dispose();
            };

            dlg.Show();
        }

        [UsedImplicitly]
        private void _Handle_CopyManager_CopyEnded(object sender, EventArgs e)
        {
            // After a copy ends, the workbar stays up because the copied plan is still unsaved.
            // The scenarios button hidden in CopyStarted is restored.
            _ShowSaveCancelBar(Resources.GetString(Resource.String.CopyStarted));
            m_scenariosBtn.Visibility = ViewStates.Visible;
            _ShowMatchingScenarioNameOrSaveAsButton();
        }

        [UsedImplicitly]
        private void _Handle_CopyManager_CopyStarted(object sender, EventArgs e)
        {
            // For the duration of the copy, the scenarios button, scenario label and "save as"
            // button are hidden. The save button is relabelled with the PendingChangesYes string.
            MessageBox.ShowToast(Activity, Resources.GetString(Resource.String.global_str_swipe_copy), true);
            m_scenariosBtn.Visibility = ViewStates.Invisible;
            _ShowSaveCancelBar(Resources.GetString(Resource.String.PendingChangesYes));
            this.FindViewById<Button>(Resource.Id.BtnWeekProgSaveAsMyScenario).Visibility = ViewStates.Gone;
            this.FindViewById<TextView>(Resource.Id.TVScenarios).Visibility = ViewStates.Gone;
        }

	    private void _Handle_Database_EntityAddedOrChanged(object sender, EventArgs<IEntity> e)
	    {
	        // A new time program replaces the working one only if no local program edits exist, no
	        // copy is running and it belongs to the current gateway. This keeps unsaved edits from
	        // being overwritten by incoming data.
	        var newTimeProg = e.Value as SlpTimeProg;
	        if (newTimeProg != null
	            && !_State.ProgDirty
                && !m_copyManager.Copying
	            && newTimeProg.GatewayId == AppState.CurrentGatewayId)
	        {
	            // The copy manager is handed the new plan before m_timeProg switches to it,
	            // keeping both on the same plan object.
	            m_copyManager.WeeklyPlan(newTimeProg.WeeklyPlan);
	            m_timeProg = newTimeProg;

	            Activity.RunOnUiThreadIfRequired(() =>
	            {
	                _RefreshTimebars();
	                _ShowMatchingScenarioNameOrSaveAsButton();
	            });
	        }

	        var newPlantData = e.Value as SlpPlantData;
	        // Plant data changes refresh the temperatures only while no temperature edit is
	        // pending. Otherwise the user's edited values would be replaced.
	        if (newPlantData != null
                && ! _State.TempDirty
	            && newPlantData.GatewayId == AppState.CurrentGatewayId)
	        {
	            Activity.RunOnUiThreadIfRequired(_RefreshTemperatures);
	        }
	    }

	    [UsedImplicitly]
	    private void _Handle_Database_EntityRemoved(object sender, EventArgs<IEntity> e)
	    {
	        // Any removal may delete the scenario that matched, so the label or button is
	        // re-evaluated regardless of which entity was removed.
	        _ShowMatchingScenarioNameOrSaveAsButton();
	    }

        private void _Handle_SaveAs_Click(object sender, EventArgs e)
        {
            var intent = new Intent(Activity, typeof(SaveScenarioActivity));

            // The whole program is passed by registry handle. _OnSaveAsCompleted builds the
            // scenario from the object behind the handle.
            var timeProgHandle = TempDataRegistry.Register(m_timeProg);
            intent.PutExtra("timeProg", timeProgHandle);
            this._StartActivityForResult(intent, _OnSaveAsCompleted);
        }

	    private static void _OnSaveAsCompleted(Android.App.Result result, Intent intent, Android.App.Activity activity)
	    {
            // Disposal of the handle happens on every path, as in _OnEditDayCompleted.
            using (var timeProgHandle = (TempDataRegistry.Handle<SlpTimeProg>) intent.GetStringExtra("timeProg"))
            {
                var page = ((IPagerActivity) activity).CurrentPage() as SlpWeekProgPageFragment;
                if (page == null)
                    return;
                
                if (result == Android.App.Result.Ok)
                {
		            string userInputName = intent.GetStringExtra("ScenarioName");

		            SlpTimeProg timeProg = timeProgHandle.GetObject();
                    // The new scenario is flagged as user-defined and stored under the name
                    // entered in SaveScenarioActivity.
                    var sc = new SlpScenario
                    {
					    Name = userInputName,
                        WeeklyPlan = timeProg.WeeklyPlan,
                        UserDefined = true
                    };
		            page.Database._.SlpScenarios.AddOrUpdate(sc);
                }

                // The bars are redrawn and the scenario match rechecked whether or not the dialog
                // returned Ok.
                page._RefreshTimebars();
                page._ShowMatchingScenarioNameOrSaveAsButton();
            }
	    }

        private void _Handle_TimeBar_Click(object sender, EventArgs e)
        {
            TimebarFragment fragment = (TimebarFragment) sender;
            _EditDay(fragment.DayOfWeek);
        }
	    #endregion

		#region Overriden methods

		protected override View _DoCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
            m_delegate = new SlpDelegate(this);
            // Clearing first keeps the Add calls below from throwing on duplicate keys if the view
            // is created again for this instance.
            m_timebarMap.Clear();

            RootView = inflater.Inflate(Resource.Layout.fragment_week_program_slp, container, false);
		    m_copyManager = new CopyManager(this);
            m_copyManager.CopyStarted += _Handle_CopyManager_CopyStarted;
            m_copyManager.CopyEnded += _Handle_CopyManager_CopyEnded;

            // A packed plan saved in MyState takes priority over the database, so unsaved edits
            // come back after the view is recreated.
            m_timeProg = _State.LoadTimeProg() ?? Database._.SlpTimeProgs.GetOrDefault(AppState.CurrentGatewayId);
			foreach (DayOfWeek dayOfWeek in EnumHelper<DayOfWeek>.Values)
				m_timebarMap.Add(dayOfWeek, m_delegate.CreateTimeBarFragment(dayOfWeek));

			var transaction = this.SupportFragmentManager.BeginTransaction();
			int i = 0;
			var weekMapper = new DayOfWeekMapper(SystemCulture.Current.DateTimeFormat.FirstDayOfWeek, (int) DayOfWeek.Monday);

			// Days are ordered by the mapper's value, which is built from the culture's first
			// weekday and Monday. Slot i of the containers, day layouts and one-letter labels
			// therefore all receive the same day.
			foreach (DayOfWeek dayOfWeek in EnumHelper<DayOfWeek>.Values.OrderBy(weekMapper.MappedValue))
			{
				int containerViewId = ResourceHelper.TimebarContainerViewId(i);
			    TimebarFragment timebarFragment = m_timebarMap[dayOfWeek];
			    _SafeAddFragment(timebarFragment, $"timebar_{dayOfWeek}", transaction, containerViewId, x => x.Click -= _Handle_TimeBar_Click);

				var layout = this.FindViewById<LinearLayout>(ResourceHelper.DayProgContainerViewId(i));
			    // Touches on the whole day row are forwarded to that day's timebar fragment, which
			    // must implement IOnTouchListener or this cast throws.
			    layout.SetOnTouchListener((View.IOnTouchListener) m_timebarMap[dayOfWeek]);
				m_timebarMap[dayOfWeek].Click += _Handle_TimeBar_Click;
				layout.Tag=new Java.Lang.String(dayOfWeek.ToString());

				this.FindViewById<TextView>(ResourceHelper.DayLabelViewId(i)).Text = SystemCulture.Current.OneLetterDayOfWeek(dayOfWeek);
			    ++i;
			}

		    transaction.Commit();
            // The copy manager is initialized only after the transaction is committed, with all
            // seven fragments in the map.
            m_copyManager.Initialize(m_timebarMap);

	        m_comfortTextView = this.FindViewById<TextView>(Resource.Id.TVWeekProg_SummerTemp);
	        m_economyTextView = this.FindViewById<TextView>(Resource.Id.TVWeekProg_WinterTemp);

	        m_comfortTextView.Click += _Handle_Temperature_Click;
	        m_economyTextView.Click += _Handle_Temperature_Click;

	        _RefreshTemperatures();

	        DisplayMetrics displayMetrics = Resources.DisplayMetrics;

	        // Integer arithmetic multiplies before dividing. For example, a 1080 px width gives
	        // 1080*48/320 = 162 px, which is 54 dp at density 3. Subtracting 16 and 16 leaves 22
	        // dp, so each label gets a 66 px margin.
	        int pixelsForConveyor = displayMetrics.WidthPixels*48/320;
	        int pixelMargins = _ConvertPixelsToDp(pixelsForConveyor) - 16 - 16;

	        // Comfort textView
	        var lp = new RelativeLayout.LayoutParams(m_comfortTextView.LayoutParameters);
	        lp.RightMargin = _ConvertDpToPixel(pixelMargins);
	        lp.AddRule(LayoutRules.AlignParentRight);
	        m_comfortTextView.LayoutParameters = lp;

	        // Economy textView
	        var lp2 = new RelativeLayout.LayoutParams(m_economyTextView.LayoutParameters);
	        lp2.LeftMargin = _ConvertDpToPixel(pixelMargins);
	        lp2.AddRule(LayoutRules.AlignParentLeft);
	        m_economyTextView.LayoutParameters = lp2;

	        m_scenariosBtn = this.FindViewById<Button>(Resource.Id.BtnWeekProgScenariosMenu);
	        m_scenariosBtn.Click += _Handle_Scenarios_Click;

	        m_saveAsMyBtn = this.FindViewById<Button>(Resource.Id.BtnWeekProgSaveAsMyScenario);
	        m_saveAsMyBtn.Text = Resources.GetText(Resource.String.SaveAsMyScenario);

            FontManager.SetTypefaceRecursive(this.FindViewById<View>(Resource.Id.RLayoutWeekProg));

            m_saveAsMyBtn.Click += _Handle_SaveAs_Click;
            _ShowMatchingScenarioNameOrSaveAsButton();

            RootView.FindViewById<Button>(Resource.Id.BtnWorkbarButtonSaveEdit).Click += _Handle_ButtonSaveEdit_Click;
	        RootView.FindViewById<Button>(Resource.Id.BtnWorkbarButtonCancelEdit).Click += _Handle_ButtonCancelEdit_Click;
	        // The workbar starts hidden. _DoStartFragment shows it again if restored state is
	        // still dirty.
	        _HideCancelApplyButtons();
	   
	        return RootView;
		}

        private void _Handle_ButtonCancelEdit_Click(object sender, EventArgs e)
        {
            _OnCancelCommand();
        }

        private void _Handle_ButtonSaveEdit_Click(object sender, EventArgs e)
        {
            _OnSaveCommand();
        }

	    /// <summary>
	    /// Undoes exactly the three subscriptions made in _DoStartFragment, so a stopped page
	    /// ignores database events.
	    /// </summary>
	    protected override void _DoStopFragment()
	    {
	        Database._.EntityChanged -= _Handle_Database_EntityAddedOrChanged;
	        Database._.EntityAdded -= _Handle_Database_EntityAddedOrChanged;
            Database._.EntityRemoved -= _Handle_Database_EntityRemoved;
        }

	    [UsedImplicitly]
	    public override void OnSaveInstanceState(Bundle outState)
	    {
	        // Only the plan and gateway are packed into MyState. The temperatures are kept in
	        // MyState's own properties.
	        if (m_timeProg != null)
	            _State.SaveTimeProg(m_timeProg);
            base.OnSaveInstanceState(outState);
	    }

        /// <summary>
        /// This is async void, so callers do not wait for it. The handlers are subscribed before
        /// the 500 ms delay, so events arriving during the delay are already handled.
        /// </summary>
        protected override async void _DoStartFragment(Bundle bundle, bool swipeOccurred)
        {
            bool navigate = bundle.GetBoolean("__NAVIGATE__", false);
            Database._.EntityChanged += _Handle_Database_EntityAddedOrChanged;
            Database._.EntityAdded += _Handle_Database_EntityAddedOrChanged;
            Database._.EntityRemoved += _Handle_Database_EntityRemoved;

	        await Task.Delay(500);

	        var barManager = Activity as IBarManager;

            // Swiping to this page or navigating to it discards any copy and all pending edits,
            // and restores the default bar.
            if (swipeOccurred || navigate)
            {                
                m_copyManager.Reset(false);
                _ResetDirty();

                if (barManager != null)
                    barManager.ShowDefaultBar();
            }

            // A reload from the gateway is queued only when nothing is dirty. Otherwise the
            // workbar is shown again so the user can still save or cancel.
            if ((!_State.ProgDirty) && (!_State.TempDirty))
            {
                OperationQueue._.Enqueue(new SlpReloadTimeProgAsyncOperation(AppState.TakeSnapshot(), false, CacheExpirationPolicy.Default));
            }
            else if (barManager != null)
            {
                _ShowSaveCancelBar(Resources.GetString(Resource.String.CopyStarted));
            }

            _RefreshUI();
        }

        #endregion

		#region IPageFragment interface implementation

		public override bool SupportsReloadData { get { return true; } }

        public override string PageTitle { get { return Resources.GetString(Resource.String.WeekProgTitle); } }

		#region private vars

        /// <summary>
        /// Keyed by day and filled in _DoCreateView with one fragment for each of the seven days.
        /// The copy manager and the redraw in _RefreshTimebars both depend on it.
        /// </summary>
        private readonly Dictionary<DayOfWeek, TimebarFragment> m_timebarMap = new Dictionary<DayOfWeek, TimebarFragment>(7);

	    private CopyManager m_copyManager;
	    /// <summary>
	    /// This is the working program the page draws and edits. Null means _RefreshUI will reload
	    /// it from the database.
	    /// </summary>
	    private SlpTimeProg m_timeProg;
	    private TextView m_economyTextView;
	    private TextView m_comfortTextView;

	    private LinearLayout m_energyTips;
	    private Button m_scenariosBtn;
	    private Button m_saveAsMyBtn;
        private IWeekProgPageFragmentDelegate m_delegate;

	    #endregion

        #endregion

        #region IBarCommandHandler implementation

        bool IBarCommandHandler.OnCommand(eBarCommand command)
        {
	        // Only the reload command is handled; returning false leaves every other command to
	        // other handlers.
	        if (command != eBarCommand.ReloadPageData)
		        return false;

	        // A reload already pending is not queued twice, but the command is still reported as
	        // handled. Manual reloads force an always-expired cache.
	        if (!OperationQueue._.AnyPendingOperations(op => op.Id == eOperationId.ReloadSlpTimeProg))
	        {
		        OperationQueue._.Enqueue(new SlpReloadTimeProgAsyncOperation(AppState.TakeSnapshot(), true, CacheExpirationPolicy.AlwaysExpired));
	        }

	        return true;
        }

        #endregion

        #region SlpWeekProgDelegate inner class

        /// <summary>
        /// Supplies the page's device-specific behaviour: temperature loading, building the submit
        /// operation, setting up the temperature editor and creating timebars. It reads and writes
        /// the page's private state directly.
        /// </summary>
        public class SlpDelegate : IWeekProgPageFragmentDelegate
        {
            public SlpDelegate(SlpWeekProgPageFragment weekProgPage)
            {
                Check.That<PreCondition>().WithId("161116090000").IsNotNull(weekProgPage);

                m_weekProgPage = weekProgPage;
            }

            #region Public interface

            public IDatabase Database { get { return m_weekProgPage.Database._; } }
            public IReadOnlyAppState AppState { get { return m_weekProgPage.AppState; } }

	        public void RefreshTemperatures()
            {
                SlpWeekProgPageFragment.MyState state = m_weekProgPage._State;
                // Stored temperatures are overwritten from plant data only while no temperature
                // edit is pending. The labels are always redrawn from MyState.
                if (!state.TempDirty)
                {
                    SlpPlantData plantData = Database.SlpPlantData.Get(AppState.CurrentGatewayId);

                    state.ComfortTemp = plantData.ComfortTemperature;
                    state.EconomyTemp = plantData.ReducedTemperature;
                }

                m_weekProgPage.m_comfortTextView.Text = UIHelper.FormatTemperature(state.ComfortTemp);
                m_weekProgPage.m_economyTextView.Text = UIHelper.FormatTemperature(state.EconomyTemp);
            }

            public AsyncOperationBase CreateSetTimeProgAsyncOperation()
            {
                var snapshot = AppState.TakeSnapshot();
                SlpWeekProgPageFragment.MyState state = m_weekProgPage._State;

                // The operation carries the working program together with the temperatures
                // currently in MyState, which may be edited values not yet on the gateway.
                return new SlpSetTimeProgAsyncOperation(snapshot, m_weekProgPage.m_timeProg, state.ComfortTemp, state.EconomyTemp);
            }

            public void FillEditTemperatureIntent(Intent intent, bool isEconomyTemp)
	        {
	            Check.That<PreCondition>().WithId("181023113511").IsNotNull(intent);

                SlpWeekProgPageFragment.MyState state = m_weekProgPage._State;
                // The current values are captured before the bounds are computed, and are passed
                // to the editor as plain doubles.
                double economyTemp = (double) state.EconomyTemp, comfortTemp = (double) state.ComfortTemp;
                var editingTemp = new NumericVariable { Step = 1 };

	            if (! isEconomyTemp)
	            {
                    editingTemp.Max = (double)Database.PlantSettings.Get(AppState.CurrentGatewayId, ePlantSettingId.T3MaximumThreshold).Value;
                    // The comfort lower bound is the largest of the plant minimum, the economy
                    // temperature and 16. For example, a plant minimum of 15 with economy 18 gives
                    // 18; with economy 14 it gives 16.
                    editingTemp.Min = Math.Max((double)Database.PlantSettings.Get(AppState.CurrentGatewayId, ePlantSettingId.CPTMinimumThreshold).Value, (double)m_weekProgPage._State.EconomyTemp);
	                editingTemp.Min = Math.Max(16d,editingTemp.Min);
	            }
	            else
                {
	                // Economy may range from 16 up to the current comfort value, so economy can
	                // never be set above comfort.
	                editingTemp.Max = (double)m_weekProgPage._State.ComfortTemp;
                    editingTemp.Min = 16d;
	            }

                var plantData = Database.SlpPlantData.Get(AppState.CurrentGatewayId);
                editingTemp.Value = (double)(isEconomyTemp ? plantData.ReducedTemperature : plantData.ComfortTemperature);

                // The final editing value is taken from MyState, so the editor opens on the
                // pending edited temperature.
                if (!isEconomyTemp)
                    editingTemp.Value = (double) m_weekProgPage._State.ComfortTemp;
                else
                    editingTemp.Value = (double) m_weekProgPage._State.EconomyTemp;

	            intent.PutExtra("HideEconomyTemp", false);
	            intent.PutExtra("EconomyTemp", economyTemp);
                intent.PutExtra("ComfortTemp", comfortTemp);
                IntentHelper.PutExtra(intent, "EditingTemp", editingTemp);
	        }

            public TimebarFragment CreateTimeBarFragment(DayOfWeek dayOfWeek)
	        {
	            // Each timebar is created with a 15-minute step.
	            return TimebarFragment.NewInstance(TimeSpan.FromMinutes(15), dayOfWeek);
	        }

            public bool CanSubmitTimeProg()
	        {
	            // This variant sets no extra submit condition, so saving is never blocked at this
	            // step.
	            return true;
	        }

            #endregion

            #region Private attributes

            private readonly SlpWeekProgPageFragment m_weekProgPage;

            #endregion
        }

        #endregion

        #region MyState inner class

        /// <summary>
        /// Holds the page state that the base class keeps for the fragment: dirty flags,
        /// temperatures, and the program in packed form with its gateway id.
        /// </summary>
        public class MyState
        {
            #region Public properties

            public bool ProgDirty { get; set; }
            public bool TempDirty { get; set; }

            public decimal ComfortTemp { get; set; }
            public decimal EconomyTemp { get; set; }

            public PackedWeeklyPlan SerializablePlan { get; set; }
            public string GatewayId { get; set; }

            #endregion

            #region Public methods

            public SlpTimeProg LoadTimeProg()
            {
                // With no packed plan saved, null is returned, and the caller falls back to the
                // database.
                if (SerializablePlan == null)
                    return null;

                WeeklyPlan weeklyPlan = SerializablePlan.ToWeeklyPlan(null);
                return new SlpTimeProg
                {
                    GatewayId = GatewayId,
                    WeeklyPlan = weeklyPlan,
                };
            }

            public void SaveTimeProg(SlpTimeProg timeProg)
            {
                // The gateway id is stored alongside the packed plan so that LoadTimeProg can
                // rebuild a complete program.
                Check.That<PreCondition>().WithId("181023114514").IsNotNull(timeProg);
                GatewayId=timeProg.GatewayId;
                SerializablePlan = PackedWeeklyPlan.FromWeeklyPlan(timeProg.WeeklyPlan);
            }

            #endregion
        }

        #endregion

        #region BundleKeys inner class

        // ReSharper disable once ClassNeverInstantiated.Global
        public class BundleKeys
        {
            public const string ShowEnergyTips = "showEnergyTips";
        }

        #endregion
    }
}
