/*
 * A popup for editing one day's scheduled showers: one or two time slots, each with an hour, a
 * minute and a shower count picked from up to four toggles. OnCreate copies the time and quantity
 * of each ScheduledShowers from the handle into parallel arrays indexed by bar (0 or 1), and the
 * arrow, toggle and delete handlers change only those arrays and the views. Only OK and delete
 * write back into the ScheduledShowers objects, which are changed in place. The result Intent
 * carries no extras.
 */
namespace QuanoLin.Mobile.TimeProgramming
{
	using QuanoLin.Common.TimeProg;
	using QuanoLin.Mobile.Core.Services;
	using QuanoLin.Mobile.Entities;
	using QuanoLin.Mobile.Entities.Repos;
	using QuanoLin.Mobile.Infrastructure;
	using QuanoLin.Mobile.NativeLib;
	using Android.App;
	using Android.Content;
	using Android.OS;
	using Android.Views;
	using Android.Widget;
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using UtilsLite;
	using UtilsLite.Extensions;
	using UtilsLite.Patterns;

	[Activity (Theme="@style/Theme.Transparent")]
	public class ProgrammingPopupActivity : FragmentActivityBase
	{
		/// <summary>
		/// Intent extra keys the caller must supply; ScheduledShowersArray holds a string that is
		/// cast to a TempDataRegistry handle.
		/// </summary>
		public class IntentKeys
		{
			public const string Adding = "Adding";
			public const string DayOfWeek = "DayOfWeek";
			public const string ScheduledShowersArray = "ScheduledShowersArray";
		}

		/// <summary>
		/// Minute arrows move in half-hour steps, so a minute value is only ever 0 or 30 once
		/// edited.
		/// </summary>
		private const int k_stepMinute = 30;
		private readonly int[] m_minutes = new int[2];
		private readonly int[] m_hours = new int[2];
		/// <summary>
		/// Shower counts per bar; index 1 stays 1 when only one slot is loaded.
		/// </summary>
		private readonly int[] m_showers = { 1, 1 };
		/// <summary>
		/// Toggles indexed as [bar, position], filled by _InitSettingHoursBar; a hidden bar leaves
		/// its row null.
		/// </summary>
		private readonly ToggleButton[,] m_usersToogleSetHour = new ToggleButton[2, 4];
		private readonly List<ScheduledShowers> m_scheduledShowersList = new List<ScheduledShowers>();
        private readonly Injectable<IDatabase> m_database = new Injectable<IDatabase>();
        private readonly Injectable<IWheCalculatorFactory> m_wheCalculatorFactory = new Injectable<IWheCalculatorFactory>();
		/// <summary>
		/// Starting times, filled only when two slots are loaded; the OK handler reads it only in
		/// that same case.
		/// </summary>
		private List<TimeSpan> m_initTimesOfDays = new List<TimeSpan>(capacity: 2);
		/// <summary>
		/// True only when the handle held more than one slot; it decides whether the second bar is
		/// shown.
		/// </summary>
		private bool m_doubleShowers;

		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);

			SetContentView(Resource.Layout.ProgrammingPopup);
			FontManager.SetTypefaceRecursive(FindViewById<LinearLayout>(Resource.Id.rtr110_main));
			// The day extra must parse as a DayOfWeek name; its integer value indexes the
			// culture's DayNames.
			var day = EnumHelper<DayOfWeek>.Parse(Intent.GetStringExtra(IntentKeys.DayOfWeek));
			FindViewById<TextView>(Resource.Id.p110_tv_day_of_week).Text =
				SystemCulture.Current.DateTimeFormat.DayNames[(int)day].Capitalize();

			var adding = Intent.GetBooleanExtra(IntentKeys.Adding, false);

			// The handle must yield at least one element, because index 0 is read with no check.
			var scheduledShowersHandle = (TempDataRegistry.Handle<ScheduledShowers[]>)Intent.GetStringExtra(IntentKeys.ScheduledShowersArray);
			m_scheduledShowersList.AddRange(scheduledShowersHandle.GetObject());
			m_hours[0] = m_scheduledShowersList[0].TimeOfDay.Hours;
			m_minutes[0] = m_scheduledShowersList[0].TimeOfDay.Minutes;
			m_showers[0] = m_scheduledShowersList[0].Quantity;
			if (m_scheduledShowersList.Count > 1)
			{
				m_hours[1] = m_scheduledShowersList[1].TimeOfDay.Hours;
				m_minutes[1] = m_scheduledShowersList[1].TimeOfDay.Minutes;
				m_showers[1] = m_scheduledShowersList[1].Quantity;
				m_doubleShowers = true;
				m_initTimesOfDays.Add(new TimeSpan(m_hours[0], m_minutes[0], 0));
				m_initTimesOfDays.Add(new TimeSpan(m_hours[1], m_minutes[1], 0));
			}

			FindViewById<Button>(Resource.Id.p110_btn_ok).Click += _Handle_BtnOk_Click;
			FindViewById<Button>(Resource.Id.p110_btn_cancel).Click += _Handle_BtnCancel_Click;

			// Temperature-setpoint units take the Showers of the last ITemperatureVsShowersItem
			// for the gateway; other units use the plant's MaxRequestableShowers. Toggles at or
			// above this count are hidden.
			var maxRequestableShowers = WheTypeHelper.UseTemperatureAsSetpoint(AppState.WheType)
				? m_database.Value.FuncStepItems.Where(AppState.CurrentGatewayId).OfType<ITemperatureVsShowersItem>().Last().Showers
				: m_database.Value.PlantData.Get(AppState.CurrentGatewayId).MaxRequestableShowers;

			// The first bar is always shown; in adding mode both bars hide their delete button.
			_InitSettingHoursBar(Resource.Id.p110_ll_hour1, true, adding, maxRequestableShowers);
			_InitSettingHoursBar(Resource.Id.p110_ll_hour2, m_doubleShowers, adding, maxRequestableShowers);
		}

		private static int _GetIndexHourBarByToogleButton(View sender)
		{
			return _GetIndexHourBarResource(((View)sender.Parent.Parent).Id);
		}

		/// <summary>
		/// Arrow buttons sit four levels below the bar, while toggles and delete buttons sit two
		/// levels below.
		/// </summary>
		private static int _GetIndexHourBarByArrowButton(View sender)
		{
			return _GetIndexHourBarResource(((View)sender.Parent.Parent.Parent.Parent).Id);
		}

		private static int _GetIndexHourBarByDeleteButton(View sender)
		{
			return _GetIndexHourBarResource(((View)sender.Parent.Parent).Id);
		}

		/// <summary>
		/// Any id other than the first bar maps to index 1.
		/// </summary>
		private static int _GetIndexHourBarResource(int resource)
		{
			return resource == Resource.Id.p110_ll_hour1 ? 0 : 1;
		}

		/// <summary>
		/// A hidden bar gets no handlers and no toggle entries. A visible one shows its stored time
		/// as two digits and wires every control. Example: maxRequestableShowers 2 and a quantity
		/// of 1 gives toggle 1 checked, toggle 2 unchecked, toggles 3 and 4 gone.
		/// </summary>
		private void _InitSettingHoursBar(int resource, bool visibility, bool hideDeleteButton, int maxRequestableShowers)
		{
			var llLayoutHour = FindViewById<LinearLayout>(resource);
			if (!visibility)
			{
				llLayoutHour.Visibility = ViewStates.Gone;
				return;
			}
			var indexHourBar = _GetIndexHourBarResource(llLayoutHour.Id);
			llLayoutHour.FindViewById<TextView>(Resource.Id.hcl10_tv_hour).Text = m_hours[indexHourBar].ToString("00");
			llLayoutHour.FindViewById<TextView>(Resource.Id.hcl10_tv_minute).Text = m_minutes[indexHourBar].ToString("00");
			llLayoutHour.FindViewById<Button>(Resource.Id.hcl10_btn_arrow_up_minute).Click += _Handle_AddMinute;
			llLayoutHour.FindViewById<Button>(Resource.Id.hcl10_btn_arrow_up_hour).Click += _Handle_AddHour;
			llLayoutHour.FindViewById<Button>(Resource.Id.hcl10_btn_arrow_down_minute).Click += _Handle_SubMinute;
			llLayoutHour.FindViewById<Button>(Resource.Id.hcl10_btn_arrow_down_hour).Click += _Handle_SubHour;
			llLayoutHour.FindViewById<Button>(Resource.Id.hcl10_btn_delete).Click += _Handle_BtnDelete_Click;
			// Invisible rather than Gone, so the button keeps its space in the row.
			llLayoutHour.FindViewById<Button>(Resource.Id.hcl10_btn_delete).Visibility = hideDeleteButton
				? ViewStates.Invisible
				: ViewStates.Visible;
			m_usersToogleSetHour[indexHourBar, 0] = llLayoutHour.FindViewById<ToggleButton>(Resource.Id.hcl10_tb_shower_1);
			m_usersToogleSetHour[indexHourBar, 1] = llLayoutHour.FindViewById<ToggleButton>(Resource.Id.hcl10_tb_shower_2);
			m_usersToogleSetHour[indexHourBar, 2] = llLayoutHour.FindViewById<ToggleButton>(Resource.Id.hcl10_tb_shower_3);
			m_usersToogleSetHour[indexHourBar, 3] = llLayoutHour.FindViewById<ToggleButton>(Resource.Id.hcl10_tb_shower_4);
			for (var i = 0; i < 4; i++)
			{
				if (i < m_showers[indexHourBar])
				{
					m_usersToogleSetHour[indexHourBar, i].Checked = true;
				}
				// Positions are 0-based, so a limit of 3 hides only the fourth toggle.
				if (i >= maxRequestableShowers)
				{
					m_usersToogleSetHour[indexHourBar, i].Visibility = ViewStates.Gone;
				}
				m_usersToogleSetHour[indexHourBar, i].Click += _Handle_BtnToogle;
			}
		}

		/// <summary>
		/// Hides the pressed bar and zeroes its quantity both in the ScheduledShowers and in
		/// m_showers, so a later OK writes 0 back for it. When neither bar is visible any more, the
		/// popup ends with Result.Ok.
		/// </summary>
		private void _Handle_BtnDelete_Click(object sender, EventArgs e)
		{
			var btnDelete = (View)sender;
			var llhourCommandLayout = (LinearLayout)((View)btnDelete.Parent).Parent;

			var indexBar = _GetIndexHourBarByDeleteButton(btnDelete);

			m_scheduledShowersList[indexBar].Quantity = 0;
			m_scheduledShowersList[indexBar].Temperature = -1;
			m_showers[indexBar] = 0;

			llhourCommandLayout.Visibility = ViewStates.Gone;

			// With a single slot the second bar is already Gone, so deleting the first closes the
			// popup at once.
			if (FindViewById<LinearLayout>(Resource.Id.p110_ll_hour1).Visibility != ViewStates.Visible &&
			    FindViewById<LinearLayout>(Resource.Id.p110_ll_hour2).Visibility != ViewStates.Visible)
			{
				//gestisco la cancellazione dell'orario chiudendo la popup e scrivendo result code OK
				SetResult(Result.Ok, new Intent());
				Finish();
			}
		}

		/// <summary>
		/// Ends with no SetResult, so the caller receives Android's default cancelled result.
		/// </summary>
		private void _Handle_BtnCancel_Click(object sender, EventArgs e)
		{
			Finish();
		}

		/// <summary>
		/// WAC units get no calculator, so their temperatures are left as they were. When two slots
		/// end up at the same time, one is cleared (quantity and temperature -1) and the other is
		/// saved.
		/// </summary>
		private void _Handle_BtnOk_Click(object sender, EventArgs e)
		{
			IWheCalculator wheCalculator = null;
			if (AppState.WheType != eWheType.WAC)
			{
				wheCalculator = m_wheCalculatorFactory.Value.Create(AppState.CurrentGatewayId);
			}
			var firstTimeOfDay = new TimeSpan(m_hours[0], m_minutes[0], 0);
			if (m_scheduledShowersList.Count > 1)
			{
				var secondTimeOfDay = new TimeSpan(m_hours[1], m_minutes[1], 0);
				
				bool firstChanged = firstTimeOfDay != m_initTimesOfDays[0];
				bool secondChanged = secondTimeOfDay != m_initTimesOfDays[1];

				//uno dei due orari inseriti ? gli stessi
				if (firstTimeOfDay == secondTimeOfDay)
				{
					// If both moved, or only the second moved, or neither moved, the second is
					// kept. Example: 06:00 and 07:00 with the first moved to 07:00 clears the
					// second and saves the first at 07:00.
					if(firstChanged && secondChanged)
					{
						//cancello il primo
						_ClearShowersAtIndex(0);
						//aggiorno il secondo
						_SetShowersAtIndex(secondTimeOfDay, wheCalculator, 1);
					}
					else if(firstChanged)
					{
						//cancello il secondo
						_ClearShowersAtIndex(1);
						//aggiorno il primo
						_SetShowersAtIndex(firstTimeOfDay, wheCalculator, 0);
					}
					else
					{
						//cancello il primo
						_ClearShowersAtIndex(0);
						//aggiorno il secondo
						_SetShowersAtIndex(secondTimeOfDay, wheCalculator, 1);
					}
					SetResult(Result.Ok, new Intent());
					Finish();
					return;
				}
			}
			//1 solo orario
			_SetShowersAtIndex(firstTimeOfDay, wheCalculator, 0);
			// 2 caso orario
			if (m_scheduledShowersList.Count > 1)
			{
				var secondTimeOfDay = new TimeSpan(m_hours[1], m_minutes[1], 0);
				_SetShowersAtIndex(secondTimeOfDay, wheCalculator, 1);
			}
			// Distinct times, or a single slot: each loaded slot is saved with its edited time and
			// count.
			SetResult(Result.Ok, new Intent());
			Finish();
		}	

		/// <summary>
		/// Marks a slot as cleared with -1, unlike delete, which sets the quantity to 0.
		/// </summary>
		private void _ClearShowersAtIndex(int index)
		{
			var shower = m_scheduledShowersList[index];
			shower.Quantity = -1;
			shower.Temperature = -1;		
		}

		/// <summary>
		/// Copies the bar's count and time into the slot; the temperature is recalculated from the
		/// count only when a calculator exists.
		/// </summary>
		private void _SetShowersAtIndex(TimeSpan timeOfDay, IWheCalculator wheCalculator, int index)
		{
			var shower = m_scheduledShowersList[index];
			shower.Quantity = m_showers[index];
			shower.TimeOfDay = timeOfDay;
			if(wheCalculator != null)
				shower.Temperature = wheCalculator.TemperatureFromShowers(m_showers[index]);			
		}

		/// <summary>
		/// The toggles act as a bar graph: each toggle's Tag string is its count. Pressing the
		/// toggle tagged "3" unchecks all four, then checks positions 0 to 2 and stores 3.
		/// </summary>
		private void _Handle_BtnToogle(object sender, EventArgs e)
		{
			var indexBar = _GetIndexHourBarByToogleButton(sender as ToggleButton);
			for (var i = 0; i < 4; i++)
			{
				m_usersToogleSetHour[indexBar, i].Checked = false;
			}
			var btn = sender as ToggleButton;
			if (btn != null)
			{
				var quantity = Convert.ToInt32((string) btn.Tag);
				m_showers[indexBar] = quantity;
				for (var i = 0; i < quantity; i++)
				{
					m_usersToogleSetHour[indexBar, i].Checked = true;
				}
			}
		}

		/// <summary>
		/// Adds one hour and wraps 23 to 0. The label is zero-padded, so 7 shows as "07".
		/// </summary>
		private void _Handle_AddHour(object sender, EventArgs e)
		{
			var button = sender as Button;
			if (button != null)
			{
				// The text views sit two levels up from the arrow, while the bar index comes from
				// four levels up.
				var llhourCommandLayout = (LinearLayout) ((View) button.Parent).Parent;
				var indexHourBar = _GetIndexHourBarByArrowButton(button);
				m_hours[indexHourBar]++;
				if (m_hours[indexHourBar] > 23)
				{
					m_hours[indexHourBar] = 0;
				}
				var preZero = m_hours[indexHourBar] < 10 ? "0" : "";
				llhourCommandLayout.FindViewById<TextView>(Resource.Id.hcl10_tv_hour).Text = preZero + m_hours[indexHourBar];
			}
		}

		/// <summary>
		/// Adds 30 minutes; reaching 60 resets to 0 and carries an hour through _Handle_AddHour
		/// using the same sender, so 23:30 becomes 00:00.
		/// </summary>
		private void _Handle_AddMinute(object sender, EventArgs e)
		{
			var button = sender as Button;
			if (button != null)
			{
				var llhourCommandLayout = (LinearLayout) ((View) button.Parent).Parent;
				var indexHourBar = _GetIndexHourBarByArrowButton(button);
				m_minutes[indexHourBar] += k_stepMinute;
				if (m_minutes[indexHourBar] > 59)
				{
					m_minutes[indexHourBar] = 0;
					_Handle_AddHour(sender, e);
				}
				var preZero = m_minutes[indexHourBar] < 10 ? "0" : "";
				llhourCommandLayout.FindViewById<TextView>(Resource.Id.hcl10_tv_minute).Text = preZero + m_minutes[indexHourBar];
			}
		}

		/// <summary>
		/// Subtracts one hour and wraps 0 to 23.
		/// </summary>
		private void _Handle_SubHour(object sender, EventArgs e)
		{
			var button = sender as Button;
			if (button != null)
			{
				var llhourCommandLayout = (LinearLayout) ((View) button.Parent).Parent;
				var indexHourBar = _GetIndexHourBarByArrowButton(button);
				m_hours[indexHourBar]--;
				if (m_hours[indexHourBar] < 0)
				{
					m_hours[indexHourBar] = 23;
				}
				llhourCommandLayout.FindViewById<TextView>(Resource.Id.hcl10_tv_hour).Text = m_hours[indexHourBar].ToString("00");
			}
		}

		/// <summary>
		/// Subtracts 30 minutes; going below zero borrows an hour.
		/// </summary>
		private void _Handle_SubMinute(object sender, EventArgs e)
		{
			var button = sender as Button;
			if (button != null)
			{
				var llhourCommandLayout = (LinearLayout) ((View) button.Parent).Parent;
				var indexHourBar = _GetIndexHourBarByArrowButton(button);
				m_minutes[indexHourBar] -= k_stepMinute;
				if (m_minutes[indexHourBar] < 0)
				{
					// Resetting to the step value is right only because the step is 30: -30
					// becomes 30, so 00:00 becomes 23:30.
					m_minutes[indexHourBar] = k_stepMinute;
					_Handle_SubHour(sender, e);
				}
				llhourCommandLayout.FindViewById<TextView>(Resource.Id.hcl10_tv_minute).Text = m_minutes[indexHourBar].ToString("00");
			}
		}
	}
}
