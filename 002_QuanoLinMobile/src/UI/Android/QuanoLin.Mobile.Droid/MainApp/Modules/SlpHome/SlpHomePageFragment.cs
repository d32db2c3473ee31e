/*
 * Drives a home page for one device: a knob (seek arc), toggle buttons and icons mirror a shared
 * view model, and user input becomes view-model commands. Model changes reach the widgets through
 * the binding list, with OnPropertyChanged moving them onto the UI thread. Knob drags and touch
 * start/stop pass through two repeated-event suppressors. Their surviving events are posted as
 * messages to a pause-aware handler and acted on in _OnMessageReceived. Start and stop turn
 * database listening on and off and set m_started, which several handlers check before executing.
 * Both view creation and start return early when no current gateway id is set.
 */
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using QuanoLin.Mobile.Core.Configuration;
using QuanoLin.Mobile.Core.Operations;
using QuanoLin.Mobile.Demo;
using QuanoLin.Mobile.Entities;
using QuanoLin.Mobile.Entities.Repos;
using QuanoLin.Mobile.Infrastructure;
using QuanoLin.Mobile.Presentation.SlpHome;
using QuanoLin.Mobile.WidgetsLib;
using System;
using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Droid;
using UtilsLite.Extensions;
using UtilsLite.Patterns;
using UtilsLite.Patterns.Mvvm;

namespace QuanoLin.Mobile
{
	public class SlpHomePageFragment : PageFragmentBase, IPropertyChangedListener, IBarCommandHandler
	{
		/// <summary>
		/// Values used as Message.What in _OnMessageReceived; the swipe message also carries a
		/// touch Start or Stop value in Arg1.
		/// </summary>
		private const int k_disableSwipeMessage = 2;
		private const int k_setSeekBarTempMsg = 3;
		/// <summary>
		/// Fixed lower end of the knob range; desired temperatures below it are drawn at this value
		/// instead.
		/// </summary>
		private const int k_minSeekTemp = 5;
		/// <summary>
		/// Start is 0 and Stop is 1; the value is cast to int and sent in the message's Arg1, and
		/// _OnMessageReceived compares it back.
		/// </summary>
		private enum eTrackingTouch
		{
			Start,
			Stop
		}

		/// <summary>
		/// Touch start/stop events are fed in through NotifyEvent and come back through Survived;
		/// this one is built with 1000 and the knob one with 150.
		/// </summary>
		private readonly RepeatedEventSuppressor<Null, EventArgs<eTrackingTouch>> m_touchRepeatedEventSuppressor = new RepeatedEventSuppressor<Null, EventArgs<eTrackingTouch>>(1000);
		private readonly RepeatedEventSuppressor<Null, EventArgs> m_seekBarRepeatedEventSuppressor = new RepeatedEventSuppressor<Null, EventArgs>(150);
		/// <summary>
		/// True only between a start that passed the gateway check and the next stop; handlers that
		/// read it ignore input while it is false.
		/// </summary>
		private bool m_started;
		private View m_mainView;
		
		private ISeekArc m_seekBar;

		private UIBindingList<SlpHomeViewModel> m_bindingList;
		/// <summary>
		/// Assigned only in _DoCreateView after the gateway check, so OnPause and OnResume reach it
		/// through null-conditional calls.
		/// </summary>
		private PauseHandlerDelegate m_pauseHandlerDelegate;

		protected override void _DoStartFragment(Bundle bundle, bool swipeOccurred)
		{
			// An early return here leaves m_started false, so the handlers that check it stay
			// inert.
			if (StringEx.IsNullOrBlank(AppState.CurrentGatewayId, true))
			{
				// The system killed the app and recreated it, so we cannot rely on currentGatewayId
				Logger.WriteWarning("App was killed by Android");
				return;
			}

			// Listening begins before the refresh, so changes that arrive afterwards also flow
			// through OnPropertyChanged into the bindings.
			ViewModel._.StartListeningDbEvents();
			m_bindingList.RefreshUI();
			m_started = true;
		}

		protected override void _DoStopFragment()
		{
			// Undoes the listening started in _DoStartFragment, and clearing the flag makes later
			// knob, toggle and boost input do nothing.
			ViewModel._.StopListeningDbEvents();
			m_started = false;
		}

		protected override View _DoCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			// The layout is inflated before the gateway check, so a view is returned even on the
			// early-exit path.
			m_mainView = inflater.Inflate(Resource.Layout.SlpHomeFragment, container, false);

			if (StringEx.IsNullOrBlank(AppState.CurrentGatewayId, true))
			{
				// The system killed the app and recreated it, so we cannot rely on currentGatewayId
				Logger.WriteWarning("App was killed by Android");
				return m_mainView;
			}

			KnobHelper.AdjustKnobContainerWeightIfNeeded(this, KnobGroup);

			m_pauseHandlerDelegate = new PauseHandlerDelegate(_OnMessageReceived);

			m_seekBar = m_mainView.FindViewById<SeekArc>(Resource.Id.knobSeekArc);
			m_seekBar.SetMinSettableTemp(k_minSeekTemp);
			// The second argument converts 40 dp to pixels. At density 2.0 it becomes 80, and
			// fractional results are truncated by the int cast.
			m_seekBar.SetButtonsContainer(m_mainView.FindViewById<LinearLayout>(Resource.Id.knobButtonsContainer), (int)(40f * Resources.DisplayMetrics.Density));
			// The range always starts at the constant 5 and ends at the view model's maximum; the
			// settable minimum is then taken from the view model.
			m_seekBar.SetTempRange(k_minSeekTemp, (int)ViewModel._.MaxDesiredTemperature.Value);
			m_seekBar.SetMinSettableTemp((int)ViewModel._.MinDesiredTemperature.Value);

			// The fragment passes itself as the listener, which is how OnPropertyChanged later
			// receives model changes for this list.
			m_bindingList = ViewModel._.BindingList(this);

			m_bindingList
				.Binding(x => x.IsMissingPlant)
				.ToUIElement(x =>
				{
					// When the device is missing, an info box is shown, and its callback restarts
					// the launcher activity as the root on the UI thread.
					if (x)
					{
						var msg = Resources.GetString(Resource.String.MsgGatewayNotInList);
						MessageBox.ShowInfo(this.Activity, msg, () =>
						{
							ActivityHelper.RunOnUiThreadIfRequired(this.Activity, () => AppLauncherActivity.StartAsRoot(this.Activity, false));
						});
					}
				})
				.Add();

			m_bindingList
				.Binding(x => x.IsKnobInteractionEnabled)
				.ToUIElement(enabled => m_seekBar.IsTouchInsideEnabled = enabled)
				.Add();

			m_bindingList
				.Binding(x => x.KnobDisabled)
				.ToUIElement(off => m_seekBar.SeekArcMode = off ? eSeekArcMode.NotTuchable : eSeekArcMode.OnlyButtons)
				.Add();

			m_bindingList
				.Binding(x => x.HideDesiredTemperature)
				.ToUIElement(val => m_seekBar.HideDesiredTemp(val))
				.Add();

			m_bindingList
				.Binding(x => x.IsOn)
				.ToUIElement(on => ToggleOnOff.Checked = on)
				.Add();

			m_bindingList
				.Binding(x => x.ModeButtonGroupVisible)
				.ToUIElement(visible => 
				{
					HolidayModeButton.Visible(visible);
					BoostModeButton.Visible(visible);
					ManualModeButton.Visible(visible);
					ProgramModeButton.Visible(visible);
				})
				.Add();

			m_bindingList
				.Binding(x => x.IncrementButtonVisible)
				.ToUIElement(visible => { IncrementButton.Visible(visible); })
				.Add();

			m_bindingList
				.Binding(x => x.DecrementButtonVisible)
				.ToUIElement(visible => { DecrementButton.Visible(visible); })
				.Add();

			// The measured temperature is truncated for display. For example, 47.8 is shown as 47.
			m_bindingList
				.Binding(x => x.WaterTemperature)
				.ToUIElement(val => m_seekBar.SetMeasuredTemp((int)val))
				.Add();

			m_bindingList
				.Binding(x => x.ShowAntilegionellaIcon)
				.ToUIElement(val => AntilegionellaIcon.VisibleOrGone(val))
				.Add();

			// The heating animation is started and stopped here; OnPause and OnResume only pause
			// and resume it.
			m_bindingList
				.Binding(x => x.IsHeating)
				.ToUIElement(val => 
				{
					if (val)
					{
						m_seekBar.StartAnimation();
					}
					else
					{
						m_seekBar.StopAnimation();
					}
				})
				.Add();

			m_bindingList
				.Binding(x => x.IsProgramModeComputed)
				.ToUIElement(val => ProgramModeButton.Checked = val)
				.Add();

			m_bindingList
				.Binding(x => x.IsManualModeComputed)
				.ToUIElement(val => ManualModeButton.Checked = val)
				.Add();

			m_bindingList
				.Binding(x => x.IsBoostMode)
				.ToUIElement(val => BoostModeButton.Checked = val)
				.Add();

			// One property drives both the holiday icon and the holiday button's checked state.
			m_bindingList
				.Binding(x => x.IsHolidayComputed)
				.ToUIElement(val => 
				{
					HolidayIcon.VisibleOrGone(val);
					HolidayModeButton.Checked = val;
				})
				.Add();

			// When the maximum changes, the range is rebuilt with the same fixed lower bound of 5.
			m_bindingList
				.Binding(x => x.MaxDesiredTemperature)
				.ToUIElement(val => m_seekBar.SetTempRange(k_minSeekTemp, (int)val))
				.Add();

			m_bindingList
				.Binding(x => x.OperativeMode)
				.ToUIElement(val =>
				{
					// Each mode picks a matching pair of drawables for the normal and the off
					// button. A value not listed throws inside the binding callback.
					switch (val)
					{
						case eSlpOperativeMode.Auto:
							OperativeModeButton.Background = Resources.GetDrawable(Resource.Drawable.montegratis_button_auto);
							OperativeModeButtonOff.Background = Resources.GetDrawable(Resource.Drawable.montegratis_button_auto_off);
							break;

						case eSlpOperativeMode.Comfort:
							OperativeModeButton.Background = Resources.GetDrawable(Resource.Drawable.montegratis_button_comfort);
							OperativeModeButtonOff.Background = Resources.GetDrawable(Resource.Drawable.montegratis_button_comfort_off);
							break;

						case eSlpOperativeMode.Fast:
							OperativeModeButton.Background = Resources.GetDrawable(Resource.Drawable.montegratis_button_fast);
							OperativeModeButtonOff.Background = Resources.GetDrawable(Resource.Drawable.montegratis_button_fast_off);
							break;

						case eSlpOperativeMode.Green:
							OperativeModeButton.Background = Resources.GetDrawable(Resource.Drawable.montegratis_button_green);
							OperativeModeButtonOff.Background = Resources.GetDrawable(Resource.Drawable.montegratis_button_green_off);
							break;

						case eSlpOperativeMode.HeatPump:
							OperativeModeButton.Background = Resources.GetDrawable(Resource.Drawable.montegratis_button_hc_hp);
							OperativeModeButtonOff.Background = Resources.GetDrawable(Resource.Drawable.montegratis_button_hc_hp_off);
							break;

						default:
							throw new ArgumentOutOfRangeException("val", val, null);
					}
				})
				.Add();

			m_bindingList
				.Binding(x => x.OperativeModeState)
				.ToUIElement(val =>
				{
					// At most one of the two operative-mode buttons is visible: On shows the
					// normal one, Off shows the off one, and Hidden shows neither.
					switch (val)
					{
						case SlpHomeViewModel.eOperativeModeState.On:
							OperativeModeButton.VisibleOrGone(true);
							OperativeModeButtonOff.VisibleOrGone(false);
							break;

						case SlpHomeViewModel.eOperativeModeState.Off:
							OperativeModeButton.VisibleOrGone(false);
							OperativeModeButtonOff.VisibleOrGone(true);
							break;

						case SlpHomeViewModel.eOperativeModeState.Hidden:
							OperativeModeButton.VisibleOrGone(false);
							OperativeModeButtonOff.VisibleOrGone(false);
							break;

						default:
							throw new ArgumentOutOfRangeException("val", val, null);
					}
				})
				.Add();

			m_bindingList
				.Binding(x => x.HolidayFormatted)
				.ToUIElement(val => HolidayUntil.Text = val)
				.Add();

			m_bindingList
				.Binding(x => x.DesiredTemperature)
				.ToUIElement(val =>
				{
					// The progress handler is detached while the model value is pushed into the
					// knob, so this programmatic change is not sent back as a SetTemperature
					// command. It is reattached afterwards.
					m_seekBar.ProgressChanged -= _Handle_SeekBar_ProgressChanged;
					if (val < k_minSeekTemp)
					{
						// For example, a desired value of 3 is shown at 5, while 52.7 is truncated
						// to 52 below.
						m_seekBar.SetDesiredTemp(k_minSeekTemp);
					}
					else
					{
						m_seekBar.SetDesiredTemp((int)val);
					}

					m_seekBar.ProgressChanged += _Handle_SeekBar_ProgressChanged;
				})
				.Add();

			// Called once every binding above has been registered.
			ViewModel._.Refresh();

			// --------------- Event Handlers ---------------
			m_touchRepeatedEventSuppressor.Survived -= _Handle_TouchRepeatedEventSuppressor_Survived;
			m_touchRepeatedEventSuppressor.Survived += _Handle_TouchRepeatedEventSuppressor_Survived;

			m_seekBarRepeatedEventSuppressor.Survived -= _Handle_SeekBarRepeatedEventSuppressor_Survived;
			m_seekBarRepeatedEventSuppressor.Survived += _Handle_SeekBarRepeatedEventSuppressor_Survived;

			m_seekBar.ProgressChanged -= _Handle_SeekBar_ProgressChanged;
			m_seekBar.ProgressChanged += _Handle_SeekBar_ProgressChanged;

			// The new value is the knob's current value plus one. It is sent only when it falls
			// within the range starting at 40 and ending at the view model's maximum; for example,
			// a knob at 50 sends 51.
			EventHandler handlerIncrement = (s, e) =>
			{
				var validRange = Range.Create(40m, ViewModel._.MaxDesiredTemperature.Value);
				var newTemp = m_seekBar.GetDesiredTemp() + 1;

				// reaching zero seems to perform an full range continuos click increment
				// because always arrived the "plus" click while release is still pressed.
				if (validRange.Contains(newTemp))
				{
					ViewModel._.SetTemperature.Execute((decimal)newTemp);
				}
			};

			EventHandler handlerDecrement = (s, e) =>
			{
				// Mirrors the increment. A knob at 40 would give 39, which is below the lower
				// bound of 40, so nothing is sent.
				var validRange = Range.Create(40m, ViewModel._.MaxDesiredTemperature.Value);
				var newTemp = m_seekBar.GetDesiredTemp() - 1;

				// same here...
				if (validRange.Contains(newTemp))
				{
					ViewModel._.SetTemperature.Execute((decimal)newTemp);
				}
			};

			IncrementButton.Click -= handlerIncrement;
			IncrementButton.Click += handlerIncrement;

			DecrementButton.Click -= handlerDecrement;
			DecrementButton.Click += handlerDecrement;

			ToggleOnOff.Click -= _Handle_ToggleOnOff_Click;
			ToggleOnOff.Click += _Handle_ToggleOnOff_Click;

			OperativeModeButton.Click -= _Handle_OperativeMode_Click;
			OperativeModeButton.Click += _Handle_OperativeMode_Click;

			OperativeModeButtonOff.Click -= _Handle_OperativeModeOff_Click;
			OperativeModeButtonOff.Click += _Handle_OperativeModeOff_Click;

			ProgramModeButton.Click -= _Handle_ProgramMode_Click;
			ProgramModeButton.Click += _Handle_ProgramMode_Click;

			ManualModeButton.Click -= _Handle_ManualModeButton_Click;
			ManualModeButton.Click += _Handle_ManualModeButton_Click;

			BoostModeButton.Click -= _Handle_BoostMode_Click;
			BoostModeButton.Click += _Handle_BoostMode_Click;

			HolidayModeButton.Click -= _Handle_HolidayModeButton_Click;
			HolidayModeButton.Click += _Handle_HolidayModeButton_Click;

			

			m_seekBar.StartTrackingTouch -= _Handle_SeekBar_StartTrackingTouch;
			m_seekBar.StartTrackingTouch += _Handle_SeekBar_StartTrackingTouch;

			m_seekBar.StopTrackingTouch -= _Handle_SeekBar_StopTrackingTouch;
			m_seekBar.StopTrackingTouch += _Handle_SeekBar_StopTrackingTouch;

			return m_mainView;
		}

		/**************** Event handlers ****************/

		private void _Handle_HolidayModeButton_Click(object sender, EventArgs e)
		{
			// An active holiday is cleared only when boost is off; otherwise the holiday picker
			// opens and its result arrives in _OnHolidayClickCompleted.
			if (ViewModel._.Holiday.Value != null && !ViewModel._.IsBoostMode.Value)
			{
				ViewModel._.ResetHoliday.Execute();
			}
			else
			{
				// n.b.: su Android 2.3 e 4.X SOLO l'activity alla radice dello stack di activity viene distrutta alla
				// rotazione di 90°. In casi come questo non servirebbe preservare l'orientazione al cambio
				var intent = new Intent(this.Activity, typeof(HolidayActivity));
				// SingleTop keeps a second picker from being stacked on top of an existing one.
				intent.SetFlags(ActivityFlags.SingleTop);
				_StartActivityForResult(intent, _OnHolidayClickCompleted);
			}
		}

		private void _OnHolidayClickCompleted(Android.App.Result result, Intent data, Android.App.Activity activity)
		{
			// The result is ignored when the pager is showing another page. The cast requires the
			// host activity to implement IPagerActivity.
			if (!(((IPagerActivity)activity).CurrentPage() is SlpHomePageFragment))
			{
				// pagina non più attiva
				return;
			}

			if (result == Android.App.Result.Ok)
			{
				// The date arrives as a long that DateTime.FromBinary decodes. The default of -1
				// marks a missing extra, which the assertion checks before decoding.
				var holidayBinary = data.GetLongExtra("holiday", -1);
				Check.That<Assertion>().WithId("181018151335").IsTrue(holidayBinary != -1);
				var newHoliday = System.DateTime.FromBinary(holidayBinary);
				ViewModel._.SetHoliday.Execute(newHoliday);
			}
		}

		private void _Handle_ManualModeButton_Click(object sender, EventArgs e)
		{
			if (!ViewModel._.ManualMode.Enabled)
			{
				// our button already changed state on touch, we must change it back
				// in controlled mode we should behave symmetrically
				ManualModeButton.Checked = ViewModel._.IsManualModeComputed;
			}

			// The command runs only while started, even after the button's checked state has been
			// restored above.
			if (m_started)
			{
				ViewModel._.ManualMode.Execute();
			}
		}

		private void _Handle_SeekBar_ProgressChanged(object sender, SeekArcProgressChangedEventArgs e)
		{
			if (!m_started)
			{
				// may happen with "InteractionEnabled" false
				return;
			}

			// Every progress change is fed to the suppressor. Only survivors post a message, and
			// the message handler reads the knob value when it handles the message.
			m_seekBarRepeatedEventSuppressor.NotifyEvent(Null.Instance, EventArgs.Empty);
		}

		private void _Handle_SeekBarRepeatedEventSuppressor_Survived(object sender, SurvivedEventArgs<Null, EventArgs> e)
		{
			// The message goes through the pause handler, so the temperature is sent on its thread
			// and held while the fragment is paused.
			Message msg = m_pauseHandlerDelegate.ObtainMessage(k_setSeekBarTempMsg);
			m_pauseHandlerDelegate.SendMessage(msg);
		}

		private void _Handle_TouchRepeatedEventSuppressor_Survived(object sender, SurvivedEventArgs<Null, EventArgs<eTrackingTouch>> e)
		{
			// Arg1 carries the tracking phase so the handler can tell Start from Stop.
			Message msg = m_pauseHandlerDelegate.ObtainMessage(k_disableSwipeMessage, (int)e.Evt.Value, 0);
			m_pauseHandlerDelegate.SendMessage(msg);
		}

		private void _Handle_ToggleOnOff_Click(object sender, EventArgs e)
		{
			if (!m_started)
			{
				return;
			}

			// Turning off passes a ConfirmMessageAdapter built from a confirmation text; turning
			// on is executed directly.
			if (ViewModel._.IsOn.Value)
			{
				ViewModel._.TurnOff.Execute(new ConfirmMessageAdapter(this.Activity, this.Resources.GetText(Resource.String.MsgConfirmTurnOff)));
			}
			else
			{
				ViewModel._.TurnOn.Execute();
			}
		}

		private void _Handle_OperativeMode_Click(object sender, EventArgs e)
		{
			// The dialog receives the available options and the current mode. The chosen mode
			// comes back through OperativeModeSelected.
			var dlg = SlpSelectOperativeModeFragment.NewInstance(ViewModel._.OperativeModeOptions.Value, ViewModel._.OperativeMode.Value);
			dlg.OperativeModeSelected += _Handle_SlpSelectOperativeModeFragment_OperativeSelected;
			dlg.Show(this.SupportFragmentManager, "SlpSelectOperativeMode");
		}

		private void _Handle_OperativeModeOff_Click(object sender, EventArgs e)
		{
			// The off button only explains why the mode can't change: the boost message when boost
			// is active, otherwise the holiday message.
			if (ViewModel._.IsBoostMode.Value)
			{
				MessageBox.ShowToast(this.Activity, ViewModel._.TextProvider._.MsgInBoostModeCannotChangeOperativeMode);
			}
			else
			{
				MessageBox.ShowToast(this.Activity, ViewModel._.TextProvider._.MsgInHolidayModeCannotChangeOperativeMode);
			}
		}

		private void _Handle_SlpSelectOperativeModeFragment_OperativeSelected(object sender, EventArgs<eSlpOperativeMode> e)
		{
			switch (e.Value)
			{
				case eSlpOperativeMode.Green:
					ViewModel._.GreenOperativeMode.Execute();
					break;

				case eSlpOperativeMode.Comfort:
					ViewModel._.ComfortOperativeMode.Execute();
					break;

				case eSlpOperativeMode.Fast:
					ViewModel._.FastOperativeMode.Execute();
					break;

				case eSlpOperativeMode.Auto:
					// Auto is the only mode here that passes a confirmation adapter; the other
					// modes execute directly.
					ViewModel._.AutoOperativeMode.Execute(new ConfirmMessageAdapter(this.Activity, this.Resources.GetText(Resource.String.MsgConfirmAutoMode)));
					break;

				case eSlpOperativeMode.HeatPump:
					ViewModel._.HcHpOperativeMode.Execute();
					break;

				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		private void _Handle_ProgramMode_Click(object sender, EventArgs e)
		{
			if (!ViewModel._.ProgramMode.Enabled)
			{
				// our button already changed state on touch, let's change it back
				// in controlled mode we should behave symmetrically
				ProgramModeButton.Checked = ViewModel._.IsProgramModeComputed;
			}

			if (m_started)
			{
				ViewModel._.ProgramMode.Execute();
			}
		}

		private void _Handle_BoostMode_Click(object sender, EventArgs e)
		{
			if (!m_started)
			{
				// may happen if this becomes enabled
				return;
			}

			if (ViewModel._.IsBoostMode.Value)
			{
				ViewModel._.TurnOffBoost.Execute();
			}
			else
			{
				ViewModel._.TurnOnBoost.Execute();
			}
		}

		private void _Handle_SeekBar_StopTrackingTouch(object sender, EventArgs e)
		{
			m_touchRepeatedEventSuppressor.NotifyEvent(Null.Instance, new EventArgs<eTrackingTouch>(eTrackingTouch.Stop));
		}

		private void _Handle_SeekBar_StartTrackingTouch(object sender, EventArgs e)
		{
			// Swiping is disabled immediately when a drag starts. It is re-enabled only when a
			// Stop event survives the suppressor and reaches _OnMessageReceived.
			var pagerActivity = this.Activity as IPagerActivity;
			if (pagerActivity != null)
			{
				pagerActivity.SwipeDisabled = true;
			}

			m_touchRepeatedEventSuppressor.NotifyEvent(Null.Instance, new EventArgs<eTrackingTouch>(eTrackingTouch.Start));

			// The toast only informs the user; the drag itself is not blocked.
			if (ViewModel._.IsOn.Value && ViewModel._.IsProgramMode.Value)
			{
				MessageBox.ShowToast(this.Activity, ViewModel._.TextProvider._.MsgTemperatureMustBeChangedInTimeProgScreen);
			}
		}

		/// <summary>
		/// These properties look the view up on every access and depend on m_mainView, so they are
		/// usable only after _DoCreateView has inflated it.
		/// </summary>
		public Button IncrementButton { get { return m_mainView.FindViewById<Button>(Resource.Id.plusAmico); } }
		public Button DecrementButton { get { return m_mainView.FindViewById<Button>(Resource.Id.minusAmico); } }
		public ToggleButton ToggleOnOff { get { return m_mainView.FindViewById<ToggleButton>(Resource.Id.on_off_button); } }
		public ToggleButton ManualModeButton { get { return m_mainView.FindViewById<ToggleButton>(Resource.Id.operation_modifier_modemanual); } }
		public ToggleButton HolidayModeButton { get { return m_mainView.FindViewById<ToggleButton>(Resource.Id.operation_modifier_holidaycountdown); } }
		public ImageView AntilegionellaIcon { get { return m_mainView.FindViewById<ImageView>(Resource.Id.anti_legionella_icon); } }
		public ImageView HolidayIcon { get { return m_mainView.FindViewById<ImageView>(Resource.Id.holiday_icon); } }
		public Button OperativeModeButton { get { return m_mainView.FindViewById<Button>(Resource.Id.operation_modifier_opmode); } }
		public Button OperativeModeButtonOff { get { return m_mainView.FindViewById<Button>(Resource.Id.operation_modifier_opmode_off); } }
		public ToggleButton ProgramModeButton { get { return m_mainView.FindViewById<ToggleButton>(Resource.Id.operation_modifier_modeprog); } }
		public ToggleButton BoostModeButton { get { return m_mainView.FindViewById<ToggleButton>(Resource.Id.operation_modifier_boost); } }
		public TextView HolidayUntil { get { return m_mainView.FindViewById<TextView>(Resource.Id.holiday_until); } }
		public RelativeLayout KnobGroup { get { return m_mainView.FindViewById<RelativeLayout>(Resource.Id.montegratis_knob_group); } }
		public readonly Injectable<IAsyncOperationQueue> OperationQueue = new Injectable<IAsyncOperationQueue>();
		public readonly Injectable<IAppSettings> AppSettings = new Injectable<IAppSettings>();
		public readonly Injectable<WaterTemperatureProbeDemo> WaterTemperatureProbe = new Injectable<WaterTemperatureProbeDemo>();
		public readonly Injectable<IDatabase> Database = new Injectable<IDatabase>();
		/// <summary>
		/// Every handler and binding in this fragment reads the view model through ViewModel._.
		/// </summary>
		public readonly Injectable<SlpHomeViewModel> ViewModel = new Injectable<SlpHomeViewModel>();

		/// <summary>
		/// Reload support pairs with IBarCommandHandler.OnCommand, which executes the view model's
		/// Reload for ReloadPageData.
		/// </summary>
		public override bool SupportsReloadData
		{
			get
			{
				return true;
			}
		}

		public override string PageTitle
		{
			get
			{
				return Resources.GetString(Resource.String.SlpHomeFragmentTitle);
			}
		}

		public override void OnPause()
		{
			base.OnPause();
			// The handler and seek bar are null when view creation returned early, hence the
			// null-conditional calls.
			m_pauseHandlerDelegate?.Pause();
			m_seekBar?.PauseAnimation();
		}

		public override void OnResume()
		{
			base.OnResume();
			m_pauseHandlerDelegate?.Resume();
			m_seekBar?.ResumeAnimation();
		}

		private void _OnMessageReceived(Message obj)
		{
			switch (obj.What)
			{
				case k_disableSwipeMessage:
					// Start messages are ignored here, because swipe was already disabled
					// synchronously in the start-tracking handler.
					if (obj.Arg1 == (int)eTrackingTouch.Stop)
					{
						var pagerActivity = this.Activity as IPagerActivity;
						if (pagerActivity != null)
						{
							pagerActivity.SwipeDisabled = false;
						}
					}
					break;

				case k_setSeekBarTempMsg:
					// The knob is read at handling time, so after a burst of drags the latest
					// position is what gets sent.
					var newTemp = m_seekBar.GetDesiredTemp();
					ViewModel._.SetTemperature.Execute((decimal)newTemp);
					break;
			}
		}

		public void OnPropertyChanged(UtilsLite.Patterns.Mvvm.VwModel sender, string propertyName)
		{
			// Model changes that arrive after the activity is gone are dropped instead of touching
			// the views.
			if (this.Activity == null)
			{
				// may happen that android destroyed our activity
				return;
			}

			// Notifications can come from non-UI threads, so both the widget updates and any
			// pending message box run through the UI thread.
			ActivityHelper.RunOnUiThreadIfRequired(this.Activity, () =>
			{
				m_bindingList.PropagateModelChangesToUI(sender, propertyName);
				MessageBoxHelper.EventuallyShowMessage(MessageBox, this.Activity, sender, propertyName);
			});
		}

		bool IBarCommandHandler.OnCommand(eBarCommand command)
		{
			// Only ReloadPageData is handled; false is returned for any other command.
			switch (command)
			{
				case eBarCommand.ReloadPageData:
					ViewModel._.Reload.Execute();
					return true;

				default:
					return false;
			}
		}
	}
}
