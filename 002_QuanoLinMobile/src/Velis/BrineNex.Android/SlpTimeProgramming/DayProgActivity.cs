/*
 * Edits the time slices of one day. The day of week arrives as a string extra parsed to an enum,
 * and the DailyPlan arrives as a TempDataRegistry handle string. The plan is changed in place, and
 * Save returns Result.Ok with no data attached. A timebar fragment and a table of DaySliceTableRow
 * views show the plan, and _RefreshDaySliceTableRowsAndTimebar rebuilds both after every change.
 * Edits go through managed dialogs: click handlers first set the m_curr* fields,
 * m_startButtonClicked or m_startTime, then call ShowDialog. OnCreateDialog and OnPrepareDialog
 * read those fields to configure a TimeListDialog, and its callback applies the picked time.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Support.V4.App;
using Android.Util;
using Android.Views;
using Android.Widget;
using BrineNex.Common.TimeProg;
using QuanoLin.Mobile.Infrastructure;
using System;
using System.Linq;
using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Extensions;

namespace QuanoLin.Mobile.SlpTimeProgramming
{
	[Activity(Theme = "@style/Theme.Default", ScreenOrientation = ScreenOrientation.Portrait)]
	public class DayProgActivity : FragmentActivityBase
	{
		public class IntentKeys
		{
			public const string DayPlan = "dayPlan";
			public const string DayOfWeek = "dayOfWeek";
		}

		/// <summary>
		/// Managed dialog ids: the single dialog moves one bound of an existing slice, while the
		/// first and second dialogs pick the start and then the end of a new slice.
		/// </summary>
		const int k_singleTimeDialogId = 0;
		const int k_firstTimeDialogId = 1;
		const int k_secondTimeDialogId = 2;

		TimebarFragment m_timebar;
		DayOfWeek m_dayOfWeek;
		DailyPlan m_dayPlan;
		DaySlice m_currDaySlice;
		Range<TimeSpan> m_currTimeRange;
		/// <summary>
		/// True for a start-time click and false for an end-time click; this picks both the
		/// dialog's title and adapter and which bound _SingleTimePickerCallback moves.
		/// </summary>
		bool m_startButtonClicked;
		/// <summary>
		/// Start time chosen in the first dialog, kept until the second dialog's callback builds
		/// the new slice.
		/// </summary>
		TimeSpan m_startTime;
		TimeListAdapterFactory m_adapterFactory;

		void _AddDaySliceTableRow(DaySlice slice, Range<TimeSpan> range)
		{
			var row = new DaySliceTableRow(this, slice, range);
			row.StartTimeClick += _Handle_DaySliceTableRow_StartTimeClick;
			row.EndTimeClick += _Handle_DaySliceTableRow_EndTimeClick;
			row.DeleteClick += _Handle_DaySliceTableRow_DeleteClick;
			FindViewById<LinearLayout>(Resource.Id.dayProg_daySliceTable).AddView(row);
		}

		/// <summary>
		/// Removing every row first keeps repeated calls from duplicating rows. The timebar is
		/// redrawn from the whole plan, but the table lists only slices with TemperatureId 1, and
		/// each row ends at RoundedUpperBound.
		/// </summary>
		void _RefreshDaySliceTableRowsAndTimebar()
		{
			m_timebar.Redraw(m_dayPlan);
			var table = FindViewById<LinearLayout>(Resource.Id.dayProg_daySliceTable);
			table.RemoveAllViews();
			foreach (var daySlice in m_dayPlan.Slices.Where(x => x.TemperatureId == 1))
			{
				var timeSlice = new Range<TimeSpan>(daySlice.LowerBound, daySlice.RoundedUpperBound);
				_AddDaySliceTableRow(daySlice, timeSlice);
			}

		}
		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			
			// The parsed day's integer value later indexes DateTimeFormat.DayNames, so the enum
			// must use that array's order, where index 0 is Sunday.
			m_dayOfWeek = EnumHelper<DayOfWeek>.Parse(Intent.GetStringExtra(IntentKeys.DayOfWeek));
			// The adapter factory uses a 15-minute step, the same step the timebar is created with
			// below.
			m_adapterFactory = new TimeListAdapterFactory(TimeSpan.FromMinutes(15));
			
			SetContentView(Resource.Layout.day_prog);
			
			var transaction = SupportFragmentManager.BeginTransaction();
			m_timebar = TimebarFragment.NewInstance(TimeSpan.FromMinutes(15), m_dayOfWeek);
			transaction.Add(Resource.Id.day0_timebar_container, m_timebar);

			var title = FindViewById<TextView>(Resource.Id.dayProg_titleText);
			transaction.Commit();
			var dayPlanHandle = Intent.GetStringExtra(IntentKeys.DayPlan);
			// The handle string is converted to a typed handle, and GetObject supplies the plan
			// that every handler in this activity changes.
			m_dayPlan = ((TempDataRegistry.Handle<DailyPlan>)dayPlanHandle).GetObject();
			title.Text = StringEx.Capitalize(SystemCulture.Current.DateTimeFormat.DayNames[(int)m_dayOfWeek]);

			var scenariosButton = FindViewById<Button>(Resource.Id.dayProg_scenariosButton);
			var addSliceButton = FindViewById<Button>(Resource.Id.dayProg_addSliceButton);

			FontManager.SetTypeface(title);
			FontManager.SetTypeface(scenariosButton);
			FontManager.SetTypeface(addSliceButton);

			addSliceButton.Click += _Handle_AddSlice_Click;
			scenariosButton.Click += _Handle_Scenarios_Click;

			var cancelButton = FindViewById<Button>(Resource.Id.dayProg_cancelButton);
			var saveButton = FindViewById<Button>(Resource.Id.dayProg_saveButton);


			cancelButton.Click += _Handle_Cancel_Click;
			saveButton.Click += _Handle_Save_Click;
		}

		/// <summary>
		/// Rows and timebar are built here, not in OnCreate, so they are redrawn each time the
		/// activity comes back to the foreground, after the plan has been loaded.
		/// </summary>
		protected override void OnStart()
		{
			base.OnStart();
			_RefreshDaySliceTableRowsAndTimebar();
		}
		
		/// <summary>
		/// The framework calls this only the first time an id is shown and then reuses the dialog,
		/// so OnPrepareDialog must reconfigure it on every later show. An unknown id leaves dialog
		/// null, and the postcondition check then fails.
		/// </summary>
		[Obsolete]
		protected override Dialog OnCreateDialog(int id)
		{
			TimeListDialog dialog = null;
			string firstPickerTitle = Resources.GetText(Resource.String.time_picker_from_title);
			string secondPickerTitle = Resources.GetText(Resource.String.time_picker_to_title);

			switch (id)
			{
				case k_singleTimeDialogId:
					if (m_startButtonClicked)
					{
						dialog = new TimeListDialog(this, _SingleTimePickerCallback, firstPickerTitle);
						dialog.Adapter = m_adapterFactory.ForEditSlice(true, m_currTimeRange);
					}
					else
					{
						dialog = new TimeListDialog(this, _SingleTimePickerCallback, secondPickerTitle);
						dialog.Adapter = m_adapterFactory.ForEditSlice(false, m_currTimeRange);
					}			
					break;
				case k_firstTimeDialogId:
					dialog = new TimeListDialog(this, _FirstTimePickerCallback, firstPickerTitle);
					dialog.Adapter = m_adapterFactory.ForNewSlice(true, null);
					break;
				case k_secondTimeDialogId:
					dialog = new TimeListDialog(this, _SecondTimePickerCallback, secondPickerTitle);
					// The end picker's adapter depends on m_startTime, so _FirstTimePickerCallback
					// must have stored the start before this dialog is shown.
					dialog.Adapter = m_adapterFactory.ForNewSlice(false, m_startTime);
					break;
			}

			Check.That<PostCondition>()
				.WithId("710201000406")
				.IsNotNull(dialog);

			return dialog;
		}
		
		/// <summary>
		/// Runs before every show of a cached dialog. Its title and adapter are rebuilt from the
		/// current fields, because otherwise a reused dialog would still show the range of the
		/// first row edited.
		/// </summary>
		[Obsolete]
		protected override void OnPrepareDialog(int id, Dialog dialog)
		{
			base.OnPrepareDialog(id, dialog);

			string firstPickerTitle = Resources.GetText(Resource.String.time_picker_from_title);
			string secondPickerTitle = Resources.GetText(Resource.String.time_picker_to_title);

			var dialog_ = (TimeListDialog)dialog;
			
			switch (id)
			{

				case k_singleTimeDialogId:

					TimeListAdapter adapter_1;

					if (m_startButtonClicked)
					{
						dialog_.SetMyTitle(firstPickerTitle);
						adapter_1 = m_adapterFactory.ForEditSlice(true, m_currTimeRange);
						dialog_.Adapter = adapter_1;
						// Scrolls the list so the adapter's preselected time is on screen.
						dialog_.EnsureVisible(adapter_1.SelectedTime);
					}
					else
					{
						dialog_.SetMyTitle(secondPickerTitle);
						var adapter = m_adapterFactory.ForEditSlice(false, m_currTimeRange);
						dialog_.Adapter = adapter;
						dialog_.EnsureVisible(adapter.SelectedTime);
					}

					break;
				case k_firstTimeDialogId:
					{
						dialog_.SetMyTitle(firstPickerTitle);
						var adapter = m_adapterFactory.ForNewSlice(true, null);
						dialog_.Adapter = adapter;
						dialog_.EnsureVisible(adapter.SelectedTime);
						break;
					}
				case k_secondTimeDialogId:
					{
						dialog_.SetMyTitle(secondPickerTitle);
						var adapter = m_adapterFactory.ForNewSlice(false, m_startTime);
						dialog_.Adapter = adapter;
						dialog_.EnsureVisible(adapter.SelectedTime);
					}
					break;
			}

		}

		/// <summary>
		/// Only TemperatureId 1 slices count, and strictly more than the limit blocks saving: with
		/// a limit of 3, four slices show the message and keep the screen open, while three slices
		/// save.
		/// </summary>
		void _Handle_Save_Click(object sender, EventArgs e)
		{
			if (m_dayPlan.Slices.Count(x => x.TemperatureId == 1) > AppSettings.MaxActiveTimeProgSlices)
			{
				MessageBox.ShowInfo(this, Resources.GetText(Resource.String._one_week_prog_max_slice_reached), null);
			}
			else
			{
				SetResult(Result.Ok);
				Finish();
			}
			
		}

		void _Handle_Cancel_Click(object sender, EventArgs e)
		{
			// A canceled result with no data; changes already made to the plan object are not
			// undone here.
			SetResult(Result.Canceled, null);
			Finish();
		}

		/// <summary>
		/// The button's Y position in the window and its height are passed to
		/// ScenariosDialog.Create along with the plan. When the dialog is dismissed, the table is
		/// refreshed, because the dialog received m_dayPlan, and the dialog is disposed.
		/// </summary>
		void _Handle_Scenarios_Click(object sender, EventArgs e)
		{
			int[] location = new int[2];
			FindViewById<Button>(Resource.Id.dayProg_scenariosButton).GetLocationInWindow(location);
			var height = FindViewById<Button>(Resource.Id.dayProg_scenariosButton).Height;
			var dlg = ScenariosDialog.Create(this, new ContextThemeWrapper(this, Resource.Style.ActionSheetStyle), location[1], height, m_dayPlan, m_dayOfWeek);
			dlg.DismissEvent += ((o, args) =>
			{
				_RefreshDaySliceTableRowsAndTimebar();
				dlg.Dispose();
			});
			dlg.Show();
		}
		
		/// <summary>
		/// Removal happens only after confirmation: the row's slice is looked up in the plan's list
		/// at that moment, Remove is called on it, and the view is rebuilt.
		/// </summary>
		void _Handle_DaySliceTableRow_DeleteClick(object sender, EventArgs e)
		{
			var row = (DaySliceTableRow)sender;
			var daySlice = row.Slice;
			MessageBox.ShowConfirm(this, Resources.GetText(Resource.String._are_you_sure_you_want_remove_programming_slice), () =>
			{
				m_dayPlan.Slices[m_dayPlan.Slices.IndexOf(daySlice)].Remove();
				_RefreshDaySliceTableRowsAndTimebar();
			},
			null);
		}

		/// <summary>
		/// The row's range and slice are stored before ShowDialog, because the dialog setup methods
		/// and the callback read these fields rather than the row.
		/// </summary>
		void _Handle_DaySliceTableRow_EndTimeClick(object sender, EventArgs e)
		{
			var row = (DaySliceTableRow)sender;
			m_currTimeRange = row.TimeRange;
			m_currDaySlice = row.Slice;
			m_startButtonClicked = false;
			ShowDialog(k_singleTimeDialogId);
		}

		void _Handle_DaySliceTableRow_StartTimeClick(object sender, EventArgs e)
		{
			var row = (DaySliceTableRow)sender;
			m_currTimeRange = row.TimeRange;
			m_currDaySlice = row.Slice;
			m_startButtonClicked = true;
			ShowDialog(k_singleTimeDialogId);
		}

		/// <summary>
		/// Moves one bound of the slice that was clicked last, then redraws from the changed plan.
		/// </summary>
		void _SingleTimePickerCallback(object sender, TimeSetEventArgs e)
		{
			if (m_startButtonClicked)
			{
				m_currDaySlice.MoveLowerBound(e.Time);
			}
			else
			{
				m_currDaySlice.MoveUpperBound(e.Time);
			}
			_RefreshDaySliceTableRowsAndTimebar();
		}

		/// <summary>
		/// The first picker's result only starts the second picker; no slice is created until both
		/// times are known.
		/// </summary>
		void _FirstTimePickerCallback(object sender, TimeSetEventArgs e)
		{
			m_startTime = e.Time;
			ShowDialog(k_secondTimeDialogId);
		}

		void _SecondTimePickerCallback(object sender, TimeSetEventArgs e)
		{
			var endTime = e.Time;
			// An end of 00:00 is read as the end of the day: picking 22:00 then 00:00 gives a
			// slice from 22:00 to 24:00.
			if (endTime == TimeSpan.Zero)
			{
				endTime = TimeSpan.FromDays(1);
			}
			// New slices get TemperatureId 1, the same id the table and the save limit count.
			var daySlice = new DaySlice(m_startTime, endTime, 1);
			m_dayPlan.Add(daySlice);
			_RefreshDaySliceTableRowsAndTimebar();
		}

		void _Handle_AddSlice_Click(object sender, EventArgs e)
		{
			ShowDialog(k_firstTimeDialogId);
		}
	}

	/// <summary>
	/// One table row showing a slice's start and end times with a delete button; its three clicks
	/// are re-raised with the row itself as sender, so handlers can read Slice and TimeRange.
	/// </summary>
	public class DaySliceTableRow : LinearLayout
	{
		readonly Range<TimeSpan> m_timeRange;
		readonly DaySlice m_slice;
		readonly View m_viewMain;
		TextView m_startTimeView;
		TextView m_endTimeView;
		
		/// <summary>
		/// Public delegate fields rather than events; DayProgActivity attaches to them right after
		/// creating a row.
		/// </summary>
		public EventHandler StartTimeClick;
		public EventHandler EndTimeClick;
		public EventHandler DeleteClick;


		/// <summary>
		/// Inflation attaches the row layout to this view, and _Initialize then fills it from the
		/// checked slice and range.
		/// </summary>
		public DaySliceTableRow(Context context, DaySlice slice, Range<TimeSpan> timeRange)
			: base(context)
		{
			Check.That<PreCondition>()
				.WithId("710201000407")
				.IsNotNull(context)
				.WithId("710201000408")
				.IsNotNull(slice)
				.WithId("710201000409")
				.IsNotNull(timeRange);

			m_slice = slice;
			m_timeRange = timeRange;

			LayoutInflater layoutInflater = (LayoutInflater)Context.GetSystemService(Context.LayoutInflaterService);
			m_viewMain = layoutInflater.Inflate(Resource.Layout.day_prog_day_slice_table_row, this, true);
			_Initialize();
		}

		/// <summary>
		/// Layout-inflation constructor: no slice or range is given, so both stay null and
		/// _Initialize leaves the time texts unset.
		/// </summary>
		public DaySliceTableRow(Context context, IAttributeSet attrs)
			: base(context, attrs)
		{
			LayoutInflater layoutInflater = (LayoutInflater)Context.GetSystemService(Context.LayoutInflaterService);
			m_viewMain = layoutInflater.Inflate(Resource.Layout.day_prog_day_slice_table_row, this, true);
			_Initialize();
		}

		void _Initialize()
		{

			m_startTimeView = m_viewMain.FindViewById<TextView>(Resource.Id.item_startTimeText);
			m_endTimeView = m_viewMain.FindViewById<TextView>(Resource.Id.item_endTimeText);

			FontManager.Current.SetTypeface(m_startTimeView);
			FontManager.Current.SetTypeface(m_endTimeView);

			m_startTimeView.Click += _Handle_StartTime_ItemClick;
			m_endTimeView.Click += _Handle_EndTime_ItemClick;

			var deleteImgView = m_viewMain.FindViewById<ImageButton>(Resource.Id.deleteImageButton);

			deleteImgView.Click += _Handle_Delete_ItemClick;

		   	if (m_timeRange != null)
			{
				m_startTimeView.Text = m_timeRange.LowerBound.ToShortTimeString(SystemCulture.Current);
				m_endTimeView.Text = m_timeRange.UpperBound.ToShortTimeString(SystemCulture.Current);

				// An upper bound of exactly 24 hours is shown by rewriting the culture's short
				// time pattern, so "HH:mm" becomes "24:00".
				if (m_timeRange.UpperBound.TotalHours.Equals(24))
				{
					m_endTimeView.Text = SystemCulture.Current.DateTimeFormat.ShortTimePattern.Replace("HH", "24").Replace("mm", "00");
				}
			}
		}

		public DaySlice Slice
		{
			get { return m_slice; }
		}

		public Range<TimeSpan> TimeRange
		{
			get { return m_timeRange; }
		}

		void _Handle_StartTime_ItemClick(object sender, EventArgs e)
		{
			// Copying the delegate to a local first means it cannot become null between the check
			// and the call.
			var evt = StartTimeClick;
			if (evt != null)
			{
				evt(this, e);
			}
		}

		void _Handle_EndTime_ItemClick(object sender, EventArgs e)
		{
			var evt = EndTimeClick;
			if (evt != null)
			{
				evt(this, e);
			}
		}

		void _Handle_Delete_ItemClick(object sender, EventArgs e)
		{
			var evt = DeleteClick;
			if (evt != null)
			{
				evt(this, e);
			}
		} 
	} 
}
