/*
 * Shows a transparent popup for editing one or two scheduled showers of a single weekday: the time
 * of day in 30-minute steps, the temperature within a range, and the user count. OnCreate reads
 * the weekday, the flags and a registry handle to the ScheduledShowers array from the Intent. It
 * copies the first two entries into parallel two-slot arrays (hours, minutes, showers,
 * temperature) and wires up both setting bars. Click handlers edit those arrays and the bar views,
 * and find their bar index by walking up the view tree. Confirm or delete writes the arrays back
 * into the same ScheduledShowers objects and finishes with an empty Ok result, while Cancel
 * finishes without setting a result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using QuanoLin.Common.TimeProg;
using QuanoLin.Mobile.Core.Services;
using QuanoLin.Mobile.Entities;
using QuanoLin.Mobile.Entities.Repos;
using QuanoLin.Mobile.Infrastructure;
using UtilsLite;
using UtilsLite.Extensions;
using UtilsLite.Patterns;
using Object = Java.Lang.Object;

namespace QuanoLin.Mobile.TimeProgramming
{
	[Activity (Theme = "@style/Theme.Transparent")]
	public class SeProgrammingPopupActivity : FragmentActivityBase
	{
		/// <summary>
		/// Keys under which the caller puts its extras; ScheduledShowersArray holds a string that
		/// converts to a TempDataRegistry handle, not the array itself.
		/// </summary>
		public class IntentKeys
		{
			public const string Adding = "Adding";
			public const string DayOfWeek = "DayOfWeek";
			public const string ScheduledShowersArray = "ScheduledShowersArray";
			public const string EnableToggleButtons = "EnableToggleButtons";
		}

		/// <summary>
		/// Minute increment for the arrow buttons; once a value has wrapped, the minutes land on 0
		/// or 30.
		/// </summary>
		private const int k_stepMinute = 30;

		/// <summary>
		/// Slot 0 belongs to the first setting bar and slot 1 to the second; the same indexing
		/// applies to hours, showers, temperature and the rows of the toggle grid.
		/// </summary>
		private readonly int[] m_minutes = new int[2];

		private readonly int[] m_hours = new int[2];

		/// <summary>
		/// Initial shower counts; OnCreate overwrites slot 0 and, when there are two entries, slot
		/// 1.
		/// </summary>
		private readonly int[] m_showers = { 1, 1 };

		private readonly decimal[] m_temperature = new decimal[2];

		private bool m_doubleShowers;

		/// <summary>
		/// One row of five toggle buttons per bar; a count of N is drawn by checking columns 0 to
		/// N-1.
		/// </summary>
		private readonly ToggleButton[,] m_usersToogleSetHour = new ToggleButton[2,5];

		/// <summary>
		/// Holds the objects resolved from the registry handle; the edits made to them here are the
		/// result of the popup.
		/// </summary>
		private readonly List<ScheduledShowers> m_scheduledShowersList = new List<ScheduledShowers>();

		private Range<decimal> m_temperatureRange;

		private readonly Injectable<IDatabase> m_database = new Injectable<IDatabase> ();

		private readonly Injectable<IMarketService> m_marketService = new Injectable<IMarketService> ();

		private readonly Injectable<IWheCalculatorFactory> m_wheCalculatorFactory = new Injectable<IWheCalculatorFactory>();

		private bool m_enableToggleButtons;

		/// <summary>
		/// Times the two bars started with, filled only when there are two entries; the Ok handler
		/// compares against them to decide which entry survives when both times match.
		/// </summary>
		private List<TimeSpan> m_initTimesOfDays = new List<TimeSpan>(2);


		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);

			// BiaxIndia units in the India market get the original layout; every other case uses
			// the standard one.
			if (AppState.WheType == eWheType.BiaxIndia)
			{
				if(m_marketService.Value.IsIndiaMarket(AppState.CurrentGatewayId))
					SetContentView(Resource.Layout.TimeProgramming_Day_and_SetHourOriginal);
				else
					SetContentView (Resource.Layout.TimeProgramming_Day_and_SetHour);
			}
			else
				SetContentView (Resource.Layout.TimeProgramming_Day_and_SetHour);

			FontManager.SetTypefaceRecursive (FindViewById<LinearLayout> (Resource.Id.timeProgrammingLayout));
			var dayOfWeek  = EnumHelper<DayOfWeek>.Parse(Intent.GetStringExtra (IntentKeys.DayOfWeek));
			FindViewById<TextView> (Resource.Id.weekDayText).Text = SystemCulture.Current.DateTimeFormat.DayNames[(int)dayOfWeek].Capitalize();
			var adding = Intent.GetBooleanExtra(IntentKeys.Adding, false);
			m_enableToggleButtons = Intent.GetBooleanExtra(IntentKeys.EnableToggleButtons, false);
			// The string extra is cast to a handle and resolved to the array; the list must hold
			// at least one entry, because slot 0 is read unconditionally.
			var handleScheduledShowersArray = (TempDataRegistry.Handle<ScheduledShowers[]>)(Intent.GetStringExtra (IntentKeys.ScheduledShowersArray));
			m_scheduledShowersList.AddRange(handleScheduledShowersArray.GetObject());
			m_hours[0] = m_scheduledShowersList[0].TimeOfDay.Hours;
			m_minutes[0] = m_scheduledShowersList[0].TimeOfDay.Minutes;
			m_showers[0] = m_scheduledShowersList[0].Quantity;
			m_temperatureRange = _GetTemperatureRange();
			// A new entry starts at the lower bound of the range (40) instead of the stored
			// temperature; the second slot always takes its stored value.
			m_temperature[0] = adding ? m_temperatureRange.LowerBound : m_scheduledShowersList[0].Temperature;

			// Only with a second entry is the second bar shown and the initial times recorded.
			if (m_scheduledShowersList.Count > 1) {
				m_hours[1] = m_scheduledShowersList[1].TimeOfDay.Hours;
				m_minutes[1] = m_scheduledShowersList[1].TimeOfDay.Minutes;
				m_showers[1] = m_scheduledShowersList[1].Quantity;
				m_temperature[1] = m_scheduledShowersList[1].Temperature;
				m_doubleShowers = true;

				m_initTimesOfDays.Add(new TimeSpan(m_hours[0], m_minutes[0], 0));
				m_initTimesOfDays.Add(new TimeSpan(m_hours[1], m_minutes[1], 0));
			}

			FindViewById<Button>(Resource.Id.doneBtn).Click += _Handle_BtnOk_Click;
			FindViewById<Button>(Resource.Id.cancelBtn).Click += _Handle_BtnCancel_Click;

			// Upper limit of visible user toggles: for types that use temperature as the setpoint,
			// it is the Showers of the last ITemperatureVsShowersItem of the gateway; otherwise it
			// is the plant's MaxRequestableShowers. Last() throws if no such item exists.
			var maxUser = QuanoLin.Mobile.Entities.WheTypeHelper.UseTemperatureAsSetpoint(AppState.WheType)
				? m_database.Value.FuncStepItems.Where(AppState.CurrentGatewayId).OfType<ITemperatureVsShowersItem>().Last().Showers
				: m_database.Value.PlantData.Get(AppState.CurrentGatewayId).MaxRequestableShowers;

			_InitSettingHoursBar(Resource.Id.Hour_Setting_First_Setting, true, adding, maxUser);
			_InitSettingHoursBar(Resource.Id.Hour_Setting_Second_Setting, m_doubleShowers, adding, maxUser);

			// Shower counts are recomputed from the temperature here, so the stored Quantity is
			// replaced by the calculator's value before the user touches anything.
			_ShowOrHideUsersToggleByTemperature(0);
			if (m_doubleShowers)
				_ShowOrHideUsersToggleByTemperature(1);
		}

		/// <summary>
		/// The lower bound is fixed at 40, and the upper bound comes from a plant setting chosen by
		/// the WHE type; any other type throws, so the popup cannot open for it.
		/// </summary>
		private Range<decimal> _GetTemperatureRange()
		{
			switch (AppState.WheType)
			{
				case eWheType.HybridExtra:
					return new Range<decimal>(40, m_database.Value.PlantSettings.Get(AppState.CurrentGatewayId, ePlantSettingId.MaxTemperatureAquaPlus).Value);
				case eWheType.BiaxMINI:
				case eWheType.BiaxIndia:
				case eWheType.BiaxL28:
					return new Range<decimal>(40, m_database.Value.PlantSettings.Get(AppState.CurrentGatewayId, ePlantSettingId.TiepidWaterTemperature).Value);
				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		/// <summary>
		/// The toggle button sits two levels below the bar layout whose id identifies the bar.
		/// </summary>
		private static int _GetIndexHourBarByToogleButton (View sender)
		{
			return _GetIndexHourBarResource(((View)sender.Parent.Parent).Id);
		}

		/// <summary>
		/// Arrow buttons are nested four levels below the bar layout.
		/// </summary>
		private static int _GetIndexHourBarByArrowButton (View sender)
		{
			return _GetIndexHourBarResource (((View)sender.Parent.Parent.Parent.Parent).Id);
		}

		private static int _GetIndexHourBarByTemperatureButton(View sender)
		{
			return _GetIndexHourBarResource(((View)sender.Parent.Parent).Id);
		}

		private static int _GetIndexHourBarByDeleteButton(View sender)
		{
			return _GetIndexHourBarResource(((View)sender.Parent.Parent).Id);
		}

		/// <summary>
		/// Any id other than the first bar's maps to index 1.
		/// </summary>
		private static int _GetIndexHourBarResource(int resource)
		{
			return resource == Resource.Id.Hour_Setting_First_Setting ? 0 : 1;
		}

		//first boolean is visibility
		//Second boolean is delete button
		private void _InitSettingHoursBar (int resource, bool visibility, bool hideDeleteButton, int maxRequestableShowers)
		{
			// Called once per bar from OnCreate, since handlers are attached here. A hidden bar
			// gets no handlers and its toggle row stays null, which is why OnCreate recomputes bar
			// 1 only when m_doubleShowers is set.
			LinearLayout linearLayout = FindViewById<LinearLayout> (resource);

			if (!visibility) {
				linearLayout.Visibility = ViewStates.Gone;
				return;
			}
			int indexHourBar = _GetIndexHourBarResource(linearLayout.Id);
			linearLayout.FindViewById<TextView>(Resource.Id.btnPlus_Grade).Click += _Handle_IncrementTemperature;
			linearLayout.FindViewById<TextView>(Resource.Id.btnMinus_Grade).Click += _Handle_DecrementTemperature;

			linearLayout.FindViewById<TextView> (Resource.Id.iv_Grade).Text = m_temperature [indexHourBar].ToString ("F0")+"°C";
			linearLayout.FindViewById<TextView> (Resource.Id.programmingHour).Text = m_hours [indexHourBar].ToString ("00");
			linearLayout.FindViewById<TextView> (Resource.Id.programmingMinutes).Text = m_minutes [indexHourBar].ToString ("00");

			linearLayout.FindViewById<Button>(Resource.Id.AddMinute_1).Click += _Handle_AddMinute;
			linearLayout.FindViewById<Button>(Resource.Id.AddHour_1).Click += _Handle_AddHour;
			linearLayout.FindViewById<Button>(Resource.Id.SubMinute_1).Click += _Handle_SubMinute;
			linearLayout.FindViewById<Button>(Resource.Id.SubHour_1).Click += _Handle_SubHour;

			linearLayout.FindViewById<Button> (Resource.Id.btnDelete).Click += _Handle_BtnDelete_Click;

			// In adding mode the delete button keeps its space but is invisible.
			linearLayout.FindViewById<Button> (Resource.Id.btnDelete).Visibility = hideDeleteButton ? ViewStates.Invisible : ViewStates.Visible;

			m_usersToogleSetHour [indexHourBar, 0] = linearLayout.FindViewById<ToggleButton> (Resource.Id.Bt_Setting_Hour_First);
			m_usersToogleSetHour [indexHourBar, 1] = linearLayout.FindViewById<ToggleButton> (Resource.Id.Bt_Setting_Hour_Second);
			m_usersToogleSetHour [indexHourBar, 2] = linearLayout.FindViewById<ToggleButton> (Resource.Id.Bt_Setting_Hour_Three);
			m_usersToogleSetHour [indexHourBar, 3] = linearLayout.FindViewById<ToggleButton> (Resource.Id.Bt_Setting_Hour_Four);
			m_usersToogleSetHour [indexHourBar, 4] = linearLayout.FindViewById<ToggleButton> (Resource.Id.Bt_Setting_Hour_Five);

			// Example: with maxRequestableShowers 3, columns 3 and 4 become Gone, leaving three
			// toggles. Toggles react to clicks only when the caller enabled them; otherwise they
			// only display the count.
			for (int i = 0; i < 5; i++) {
				// Hide toggle buttons which exceed max users number
				if (i >= maxRequestableShowers)
					m_usersToogleSetHour[indexHourBar,i].Visibility = ViewStates.Gone;

				if (m_enableToggleButtons) {
					m_usersToogleSetHour [indexHourBar, i].Click += _Handle_BtnToogle;
					m_usersToogleSetHour [indexHourBar, i].Enabled = true;
				} else {
					m_usersToogleSetHour [indexHourBar, i].Enabled = false;
				}
			}
		}

		private void _ShowOrHideUsersToggleByTemperature(int index)
		{
			// Asks the gateway's calculator for the shower count that matches this bar's
			// temperature and stores it both in m_showers and in the list entry. It then checks
			// the first N toggles: a count of 2 checks columns 0 and 1, replacing any manual
			// toggle choice.
			var showers = m_wheCalculatorFactory.Value.Create(AppState.CurrentGatewayId).ShowersFromTemperature(m_temperature[index]);

			m_showers[index] = showers;
			m_scheduledShowersList[index].Quantity = showers;
			for (var i = 0; i < 5; i++)
				m_usersToogleSetHour[index, i].Checked = i < m_showers[index];
		}

		private void _Handle_BtnDelete_Click(object sender, EventArgs e)
		{
			var deleteButton = (Button)sender;
			var parent = (LinearLayout)((RelativeLayout) deleteButton.Parent).Parent;
			var indexBar = _GetIndexHourBarByDeleteButton (deleteButton);
			// -1 in Quantity and Temperature marks the entry as removed; the array slots carry the
			// same mark, so a later Ok writes -1 back through _SetShowersAtIndex.
			m_scheduledShowersList[indexBar].Quantity = -1;
			m_scheduledShowersList[indexBar].Temperature = -1;
			m_showers [indexBar] = -1;
			m_temperature [indexBar] = -1;
			parent.Visibility = ViewStates.Gone;
			// When both bars are hidden, the popup closes with Ok at once.
			if(FindViewById<LinearLayout>(Resource.Id.Hour_Setting_First_Setting).Visibility != ViewStates.Visible
				&& FindViewById<LinearLayout>(Resource.Id.Hour_Setting_Second_Setting).Visibility != ViewStates.Visible)
			{
				SetResult (Result.Ok, new Android.Content.Intent ());
				Finish ();
			}
		}

		private void _Handle_BtnCancel_Click (object sender, EventArgs e)
		{
			Finish ();
		}

		private void _Handle_BtnOk_Click(object sender, EventArgs e)
		{
			// Times are rebuilt from the arrays with the seconds set to 0.
			var newT1 = new TimeSpan(m_hours[0], m_minutes[0], 0);
			if (m_scheduledShowersList.Count > 1)
			{
				var newT2 = new TimeSpan(m_hours[1], m_minutes[1], 0);

				var timeOneChanged = newT1 != m_initTimesOfDays[0];
				var timeTwoChanged = newT2 != m_initTimesOfDays[1];

				// Two entries at the same time collapse into one: the entry that was moved keeps
				// its values and the other is cleared, and when both or neither moved, the second
				// wins. Example: bars start at 07:00 and 08:00, and the first is moved to 08:00;
				// only timeOneChanged is true, so entry 1 is cleared and entry 0 takes 08:00.
				if (newT1 == newT2)
				{
					if (timeOneChanged && timeTwoChanged)					
					{
						_ClearShowersAtIndex(0);
						_SetShowersAtIndex(newT2, 1);
					}
					else if (timeOneChanged)
					{
						_ClearShowersAtIndex(1);
						_SetShowersAtIndex(newT1, 0);						
					}
					else
					{
						_ClearShowersAtIndex(0);
						_SetShowersAtIndex(newT2, 1);
					}

					SetResult(Result.Ok, new Android.Content.Intent());
					Finish();
					return;
				}
			}
			// With no collision, every entry takes its edited time, count and temperature.
			_SetShowersAtIndex(newT1, 0);
			if (m_scheduledShowersList.Count > 1)
			{
				var newT2 = new TimeSpan(m_hours[1], m_minutes[1], 0);
				_SetShowersAtIndex(newT2, 1);
			}

			SetResult(Result.Ok, new Android.Content.Intent());			
			Finish();
		}

		/// <summary>
		/// Marks the entry as removed and leaves its TimeOfDay unchanged.
		/// </summary>
		private void _ClearShowersAtIndex(int index)
		{
			var scheduledShower = m_scheduledShowersList[index];
			scheduledShower.Quantity = -1;
			scheduledShower.Temperature = -1;
		}

		private void _SetShowersAtIndex (TimeSpan timeOfDay, int index)
		{
			var scheduledShower = m_scheduledShowersList[index];
			scheduledShower.Quantity = m_showers[index];
			scheduledShower.TimeOfDay = timeOfDay;
			scheduledShower.Temperature = m_temperature[index];
		}

		private void _Handle_BtnToogle (object sender, EventArgs e)
		{
			// The index comes from the sender's grandparent layout.
			int index = _GetIndexHourBarByToogleButton(sender as ToggleButton);
			// for show onlye one selected...
			for (int i = 0; i < 5; i++) {
				m_usersToogleSetHour[index,i].Checked = false;
			}

			var tool = sender as ToggleButton;
			if (tool != null) {
				// ...the indexs less then my user are set to ON
				int q = Convert.ToInt32 (tool.Tag.ToString ());
				m_showers[index] = q;
				for (int i = 0; i < q; i++) {
					m_usersToogleSetHour [index, i].Checked = true; 
				}
			}
		}

		private void _Handle_AddHour (object sender, EventArgs e)
		{
			var button = sender as Button;
			if (button != null) {
				var ll = (LinearLayout)((LinearLayout)button.Parent).Parent;
				int index = _GetIndexHourBarByArrowButton(button);
				m_hours [index]++;
				// Hours wrap from 23 to 0 without touching the day or the minutes.
				if (m_hours [index] > 23) {				
					m_hours [index] = 0;
				}
				ll.FindViewById<TextView>(Resource.Id.programmingHour).Text = m_hours [index].ToString("00");
			}
		}

		private void _Handle_AddMinute (object sender, EventArgs e)
		{
			var button = sender as Button;
			if (button != null) {
				var ll = (LinearLayout)((LinearLayout)button.Parent).Parent;
				int index = _GetIndexHourBarByArrowButton(button);
				// Example: 30 + 30 = 60 wraps to 0 and advances the hour through _Handle_AddHour
				// with the same sender, so the same bar's hour view updates; 45 also wraps to 0.
				m_minutes [index] += k_stepMinute;
				if (m_minutes [index] > 59) {				
					m_minutes [index] = 0;
					_Handle_AddHour (sender, e);
				}
				ll.FindViewById<TextView>(Resource.Id.programmingMinutes).Text = m_minutes [index].ToString("00");
			}
		}

		private void _Handle_SubHour (object sender, EventArgs e)
		{
			var button = sender as Button;
			if (button != null) {
				var ll = (LinearLayout)((LinearLayout)button.Parent).Parent;
				int index = _GetIndexHourBarByArrowButton(button);
				m_hours[index]--;
				if (m_hours[index] < 0) {
					m_hours[index] = 23;
				}
				ll.FindViewById<TextView>(Resource.Id.programmingHour).Text = m_hours [index].ToString("00");
			}
		}

		private void _Handle_SubMinute (object sender, EventArgs e)
		{
			var button = sender as Button;
			if (button != null) {
				var ll = (LinearLayout)((LinearLayout)button.Parent).Parent;
				int index = _GetIndexHourBarByArrowButton(button);
				// Example: 0 - 30 = -30 wraps to 30 and the hour goes back one, so 00:00 becomes
				// 23:30.
				m_minutes[index] -= k_stepMinute;
				if (m_minutes[index] < 0) {
					m_minutes[index] = k_stepMinute;
					_Handle_SubHour (sender, e);
				}
				ll.FindViewById<TextView>(Resource.Id.programmingMinutes).Text = m_minutes [index].ToString("00");
			}
		}

		private void _Handle_IncrementTemperature(object sender, EventArgs e)
		{
			var button = sender as TextView;
			if (button != null)
			{
				// The direct parent of the temperature buttons holds the iv_Grade label.
				var ll = (LinearLayout)button.Parent;

				int index = _GetIndexHourBarByTemperatureButton(button);
				// Steps by one degree and clamps to the upper bound, then recomputes the shower
				// count and toggles from the new temperature.
				m_temperature[index]++;
				if (m_temperature[index] > m_temperatureRange.UpperBound)
					m_temperature[index] = m_temperatureRange.UpperBound;

				_ShowOrHideUsersToggleByTemperature(index);
				ll.FindViewById<TextView>(Resource.Id.iv_Grade).Text = m_temperature[index].ToString("F0") + "°C";
			}
		}

		private void _Handle_DecrementTemperature(object sender, EventArgs e)
		{
			var button = sender as TextView;
			if (button != null)
			{
				var ll = (LinearLayout)button.Parent;

				int index = _GetIndexHourBarByTemperatureButton(button);
				// Clamped to the lower bound, so decrementing at 40 stays at 40; the shower count
				// follows the temperature as in the increment handler.
				m_temperature[index]--;
				if (m_temperature[index] < m_temperatureRange.LowerBound)
					m_temperature[index] = m_temperatureRange.LowerBound;

				_ShowOrHideUsersToggleByTemperature(index);
				ll.FindViewById<TextView>(Resource.Id.iv_Grade).Text = m_temperature[index].ToString("F0") + "°C";
			}
		}
	}
}
