/*
 * Runs a temperature-control home screen. It inflates one of two layouts and wires the temperature
 * knob, the on/off toggle, the mode buttons and an embedded showers fragment to a view model. View
 * model values reach the widgets through a binding list, which is refreshed on start and again on
 * each OnPropertyChanged call, marshalled to the UI thread. Knob drags go the other way: the
 * showers preview updates at once, then a repeated-event suppressor's Survived handler posts a
 * message through the pause handler delegate, and _OnMessageReceived executes the view model
 * command. _DoCreateView must run first because it creates the view, the binding list and the
 * delegate. m_started limits input handling to the span between _DoStartFragment and
 * _DoStopFragment.
 */
using System;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using QuanoLin.Mobile.Core.Configuration;
using QuanoLin.Mobile.Core.Operations;
using QuanoLin.Mobile.Core.Services;
using QuanoLin.Mobile.Demo;
using QuanoLin.Mobile.Entities.Repos;
using QuanoLin.Mobile.Infrastructure;
using QuanoLin.Mobile.WidgetsLib;
using UtilsLite;
using UtilsLite.Droid;
using UtilsLite.Extensions;
using UtilsLite.Patterns;
using UtilsLite.Patterns.Mvvm;
using Activity = Android.App.Activity;

namespace QuanoLin.Mobile
{
	public class MedHomePageFragment: PageFragmentBase, IPropertyChangedListener, IBarCommandHandler
	{
		/// <summary>
		/// Tag under which _DoCreateView adds the showers fragment and under which the
		/// ShowersFragment getter finds it, so the two uses must match.
		/// </summary>
		private const string k_showerFragTag = "024AC691F3DE4D31819C8667F1811DA7";
		/// <summary>
		/// Message codes put in Message.What by the Survived handlers and dispatched in
		/// _OnMessageReceived, so each must stay distinct.
		/// </summary>
		private const int k_updateShowersMsg = 1;
		private const int k_disableSwipeMessage = 2;
		private const int k_setSeekBarTempMsg = 3;
		/// <summary>
		/// Lower end of the knob's range, and the floor shown when the view model reports a lower
		/// desired temperature.
		/// </summary>
		private const int k_minSeekTemp = 5;
		/// <summary>
		/// True only from the end of _DoStartFragment until _DoStopFragment. Click and knob
		/// handlers return early while it is false.
		/// </summary>
		private bool m_started;
		private View m_mainView;
		private ISeekArc m_seekBar;
		private UIBindingList<QuanoLin.Mobile.Presentation.MedHome.MedHomeViewModel> m_bindingList;
		private PauseHandlerDelegate m_pauseHandlerDelegate;

		public readonly Injectable<IAsyncOperationQueue> OperationQueue = new Injectable<IAsyncOperationQueue>();
		public readonly Injectable<IAppSettings> AppSettings = new Injectable<IAppSettings>();
		public readonly Injectable<WaterTemperatureProbeDemo> WaterTemperatureProbe = new Injectable<WaterTemperatureProbeDemo>();
		public readonly Injectable<IDatabase> Database = new Injectable<IDatabase>();
		public readonly Injectable<IMarketService> MarketService = new Injectable<IMarketService>();
		public readonly Injectable<QuanoLin.Mobile.Presentation.MedHome.MedHomeViewModel> ViewModel = new Injectable<QuanoLin.Mobile.Presentation.MedHome.MedHomeViewModel>();
		/// <summary>
		/// Each suppressor is notified by a UI or binding event and raises Survived, whose handler
		/// posts a message. The constructor argument is 1000 here and 500 for the other two.
		/// </summary>
		private readonly RepeatedEventSuppressor<Null, EventArgs<eTrackingTouch>> m_touchRepeatedEventSuppressor = new RepeatedEventSuppressor<Null, EventArgs<eTrackingTouch>>(1000);
		private readonly RepeatedEventSuppressor<Null, EventArgs> m_seekBarRepeatedEventSuppressor = new RepeatedEventSuppressor<Null, EventArgs>(500);
		private readonly RepeatedEventSuppressor<Null, EventArgs> m_showersRepeatedEventSuppressor = new RepeatedEventSuppressor<Null, EventArgs>(500);

		/// <summary>
		/// Carried as Message.Arg1 in the swipe message, so _OnMessageReceived compares against
		/// these enum values as integers.
		/// </summary>
		private enum eTrackingTouch
		{
			Start,
			Stop
		}

		protected override void _DoStartFragment(Bundle bundle, bool swipeOccurred)
		{
			// A blank gateway id skips listening for database events and leaves m_started false,
			// so every guarded handler stays inert.
			if (AppState.CurrentGatewayId.IsNullOrBlank())
			{
				Logger.WriteWarning("App was killed by Android");
				return;
			}

			ViewModel._.StartListeningDbEvents();

			// The UI is refreshed before m_started is set, so guarded handlers ignore any events
			// the refresh raises.
			m_bindingList.RefreshUI();
			m_started = true;
		}

		protected override void _DoStopFragment()
		{
			// Clearing m_started turns later clicks and knob moves into no-ops until the fragment
			// starts again.
			ViewModel._.StopListeningDbEvents();

			m_started = false;
		}

		protected override View _DoCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			// Nothing is inflated or wired here, and whatever m_mainView already holds is
			// returned. m_pauseHandlerDelegate also stays unset, which is why OnPause and OnResume
			// use null checks.
			if (AppState.CurrentGatewayId.IsNullOrBlank())
			{
				Logger.WriteWarning("App was killed by Android");
				return m_mainView;
			}

			ToggleButton powerOptionButton = null;

			// Only the PowerRussis type in a gateway the market service reports as Russian gets
			// the layout with a power option toggle. For WheHp, the standard layout shows
			// EcoModeButton and hides the Aqua variant, matching the EcoModeButton getter.
			if (AppState.WheType == Entities.eWheType.PowerRussis && MarketService._.IsRussiaMarket(AppState.CurrentGatewayId))
			{
				m_mainView = inflater.Inflate(Resource.Layout.activity_medHome_temp, container, false);
				powerOptionButton = m_mainView.FindViewById<ToggleButton>(Resource.Id.PowerOption);
				// Removing a handler before adding it keeps one subscription per handler if this
				// method runs again on the same fragment. The same pattern is used below for the
				// suppressors, the knob and the buttons.
				powerOptionButton.Click -= _Handle_PowerOption_Click;
				powerOptionButton.Click += _Handle_PowerOption_Click;
			}
			else
			{
				m_mainView = inflater.Inflate(Resource.Layout.activity_medHome, container, false);
				if (AppState.WheType == Entities.eWheType.WheHp)
				{
					RadioButton ecoModeButton = m_mainView.FindViewById<RadioButton>(Resource.Id.EcoModeButton);
					RadioButton ecoModeButtonAqua = m_mainView.FindViewById<RadioButton>(Resource.Id.EcoModeButtonAqua);

					ViewHelper.Visible(ecoModeButton, true);
					ViewHelper.VisibleOrGone(ecoModeButtonAqua, false);
				}
			}

			KnobHelper.AdjustKnobContainerWeightIfNeeded(this, KnobGroup);

			// Every message the Survived handlers post goes through this delegate to
			// _OnMessageReceived. OnPause and OnResume forward to it.
			m_pauseHandlerDelegate = new PauseHandlerDelegate(_OnMessageReceived);

			m_touchRepeatedEventSuppressor.Survived -= _Handle_TouchRepeatedEventSuppressor_Survived;
			m_seekBarRepeatedEventSuppressor.Survived -= _Handle_SeekBarRepeatedEventSuppressor_Survived;
			m_showersRepeatedEventSuppressor.Survived -= _Handle_ShowersRepeatedEventSuppressor_Survived;
			m_touchRepeatedEventSuppressor.Survived += _Handle_TouchRepeatedEventSuppressor_Survived;
			m_seekBarRepeatedEventSuppressor.Survived += _Handle_SeekBarRepeatedEventSuppressor_Survived;
			m_showersRepeatedEventSuppressor.Survived += _Handle_ShowersRepeatedEventSuppressor_Survived;

			m_seekBar = m_mainView.FindViewById<SeekArc>(Resource.Id.SeekBarKnob);
			m_seekBar.SetMinSettableTemp(k_minSeekTemp);
			m_seekBar.ProgressChanged -= _Handle_SeekBar_ProgressChanged;
			m_seekBar.ProgressChanged += _Handle_SeekBar_ProgressChanged;
			// The size is 44 density-independent pixels converted to pixels, for example 88 on a
			// screen with density 2.0.
			m_seekBar.SetButtonsContainer(m_mainView.FindViewById<LinearLayout>(Resource.Id.KnobButtonsContainer), (int) (44 * Resources.DisplayMetrics.Density));

			EventHandler incrementButtonOnClickEventHandler = (sender, e) =>
			{
				// The step is applied only if the new value lies in the range from 40 to the view
				// model's maximum desired temperature. With a maximum of 65 and the knob at 65,
				// pressing increment leaves the knob unchanged.
				var rangeOfDesired = Range.Create(new decimal(40), ViewModel._.MaxDesiredTemperature.Value);
				int value = m_seekBar.GetDesiredTemp() + 1;

				if (rangeOfDesired.Contains(value))
				{
					m_seekBar.SetDesiredTemp(value);
				}
			};
			EventHandler decrementButtonOnClickEventHandler = (sender, e) =>
			{
				// Same range check, so at a knob value of 40 a decrement press is ignored.
				var rangeOfDesired = Range.Create(new decimal(40), ViewModel._.MaxDesiredTemperature.Value);
				int value = m_seekBar.GetDesiredTemp() - 1;

				if (rangeOfDesired.Contains(value))
				{
					m_seekBar.SetDesiredTemp(value);
				}
			};
			IncrementButton.Click -= incrementButtonOnClickEventHandler;
			DecrementButton.Click -= decrementButtonOnClickEventHandler;
			ToggleOnOff.Click -= _Handle_ToggleOnOff_Click;
			ManualModeButton.Click -= _Handle_ManualMode_Click;
			ProgramModeButton.Click -= _Handle_ProgramMode_Click;
			EcoModeButton.Click -= _Handle_EcoMode_Click;

			IncrementButton.Click += incrementButtonOnClickEventHandler;
			DecrementButton.Click += decrementButtonOnClickEventHandler;
			ToggleOnOff.Click += _Handle_ToggleOnOff_Click;
			ManualModeButton.Click += _Handle_ManualMode_Click;
			ProgramModeButton.Click += _Handle_ProgramMode_Click;
			EcoModeButton.Click += _Handle_EcoMode_Click;

			// The view model is refreshed before IsMissingPlant is read, so the decision to embed
			// the showers fragment uses current data.
			ViewModel._.Refresh();

			// Without a plant no showers fragment is added, so ShowersFragment returns null.
			// Bindings reach it through null-conditional calls, and _OnMessageReceived returns
			// early in this case.
			if (!ViewModel.Value.IsMissingPlant)
			{
				FragmentTransaction transaction = SupportFragmentManager.BeginTransaction();
				ShowersFragment showersFragment = QuanoLin.Mobile.ShowersFragment.NewInstance(ViewModel._.MaxShowers, AppState.WheType, enabled: false, readOnly: false);
				_SafeAddFragment(showersFragment, k_showerFragTag, transaction, Resource.Id.temp_View, null);
				transaction.Commit();
			}

			// This call comes after the earlier one with k_minSeekTemp, so 40 is the last settable
			// minimum given, while the displayed range still starts at k_minSeekTemp.
			m_seekBar.SetMinSettableTemp(40);
			m_seekBar.SetTempRange(k_minSeekTemp, (int) ViewModel._.MaxDesiredTemperature.Value);
			m_seekBar.StartTrackingTouch -= _Handle_SeekBar_StartTrackingTouch;
			m_seekBar.StopTrackingTouch -= _Handle_SeekBar_StopTrackingTouch;
			m_seekBar.StartTrackingTouch += _Handle_SeekBar_StartTrackingTouch;
			m_seekBar.StopTrackingTouch += _Handle_SeekBar_StopTrackingTouch;

			// Init BindingList
			m_bindingList = ViewModel._.BindingList(this);

			m_bindingList
				.Binding(x => x.IsMissingPlant)
				.ToUIElement(x =>
				{
					// A missing plant is reported with an info box, and dismissing it restarts the
					// app launcher activity as root on the UI thread.
					if (x)
					{
						string msg = Resources.GetString(Resource.String.msgWaterTempMissingDevice);
						MessageBox.ShowInfo(Activity, msg, () => Activity.RunOnUiThreadIfRequired(() => { AppLauncherActivity.StartAsRoot(Activity, false); }));
					}
				})
				.Add();

			// While IsOn is true the knob is read-only; it accepts input only when off.
			m_bindingList
				.Binding(x => x.IsOn)
				.ToUIElement(on => { m_seekBar.SeekArcMode = on ? eSeekArcMode.MODE_READ_ONLY : eSeekArcMode.MODE_READ_WRITE; })
				.Add();

			m_bindingList
				.Binding(x => x.IsOn)
				.ToUIElement(on => { ShowersFragment?.ShowOrHideMenUnderShowers(on); })
				.Add();

			// Changes to ReadyShowers, DesiredShowers and HeatRequest all feed the same suppressor
			// and lead to k_updateShowersMsg. That message reads all three values from the view
			// model, not just the one that changed.
			m_bindingList
				.Binding(x => x.ReadyShowers)
				.ToUIElement(x => m_showersRepeatedEventSuppressor.NotifyEvent(Null.Instance, EventArgs.Empty))
				.Add();
			m_bindingList
				.Binding(x => x.DesiredShowers)
				.ToUIElement(x => m_showersRepeatedEventSuppressor.NotifyEvent(Null.Instance, EventArgs.Empty))
				.Add();
			m_bindingList
				.Binding(x => x.HeatRequest)
				.ToUIElement(x => m_showersRepeatedEventSuppressor.NotifyEvent(Null.Instance, EventArgs.Empty))
				.Add();

			m_bindingList
				.Binding(x => x.IsKnobEnabled)
				.ToUIElement(enabled => m_seekBar.IsTouchInsideEnabled = enabled)
				.Add();

			m_bindingList
				.Binding(x => x.IsOn)
				.ToUIElement(on => ToggleOnOff.Checked = on)
				.Add();

			m_bindingList
				.Binding(x => x.ModeButtonGroupVisible)
				.ToUIElement(visible => ViewHelper.Visible(ModeButtonGroup, visible))
				.Add();

			m_bindingList
				.Binding(x => x.IncrementButtonVisible)
				.ToUIElement(visible => ViewHelper.Visible(IncrementButton, visible))
				.Add();

			m_bindingList
				.Binding(x => x.DecrementButtonVisible)
				.ToUIElement(visible => ViewHelper.Visible(DecrementButton, visible))
				.Add();

			// The measured temperature is cast to int before display, so any fractional part is
			// dropped; for example, 47.8 shows as 47.
			m_bindingList
				.Binding(x => x.WaterTemperature)
				.ToUIElement(val => m_seekBar.SetMeasuredTemp((int) val))
				.Add();

			m_bindingList
				.Binding(x => x.IsProgramMode)
				.ToUIElement(val => ProgramModeButton.Checked = val)
				.Add();

			m_bindingList
				.Binding(x => x.IsManualMode)
				.ToUIElement(val => ManualModeButton.Checked = val)
				.Add();

			m_bindingList
				.Binding(x => x.IsEcoMode)
				.ToUIElement(val => EcoModeButton.Checked = val)
				.Add();

			m_bindingList
				.Binding(x => x.RemainingTime)
				.ToUIElement(val => ShowersFragment?.RemainingTime(val))
				.Add();

			m_bindingList
				.Binding(x => x.RemainingTimeVisible)
				.ToUIElement(val => ShowersFragment?.ShowRemainingTime(val))
				.Add();

			// Keeps the knob's upper bound in step with the view model's maximum, which the
			// increment and decrement handlers also read.
			m_bindingList
				.Binding(x => x.MaxDesiredTemperature)
				.ToUIElement(val => m_seekBar.SetTempRange(k_minSeekTemp, (int) val))
				.Add();

			m_bindingList
				.Binding(x => x.IsAntilegionellaRunning)
				.ToUIElement(val => ViewHelper.VisibleOrGone(AntiLegionellaIcon, val))
				.Add();

			m_bindingList
				.Binding(x => x.ShowSafeTemperature)
				.ToUIElement(val => ViewHelper.VisibleOrGone(SafeTemperatureIndicatorIcon, val))
				.Add();

			m_bindingList
				.Binding(x => x.HideDesiredTemperature)
				.ToUIElement(val => m_seekBar.HideDesiredTemp(val))
				.Add();

			m_bindingList
				.Binding(x => x.DesiredTemperature)
				.ToUIElement(val =>
				{
					// ProgressChanged is detached while the model sets the knob, so the update
					// does not recompute showers or send SetTemperature back. Values below
					// k_minSeekTemp show as k_minSeekTemp, so 3 becomes 5.
					m_seekBar.ProgressChanged -= _Handle_SeekBar_ProgressChanged;
					if (val < k_minSeekTemp)
					{
						m_seekBar.SetDesiredTemp(k_minSeekTemp);
					}
					else
					{
						m_seekBar.SetDesiredTemp((int) val);
					}
					m_seekBar.ProgressChanged += _Handle_SeekBar_ProgressChanged;
				})
				.Add();

			// These bindings exist only for the power option layout, and they capture the local
			// button found there.
			if (powerOptionButton != null)
			{
				m_bindingList
					.Binding(x => x.ModeButtonGroupVisible)
					.ToUIElement(visible => ViewHelper.Visible(powerOptionButton, visible))
					.Add();

				m_bindingList
					.Binding(x => x.IsPowerOptionOn)
					.ToUIElement(val => powerOptionButton.Checked = val)
					.Add();
			}

			return m_mainView;
		}

		public override bool SupportsReloadData { get { return true; } }

		public override string PageTitle
		{
			get { return Resources.GetString(Resource.String.screenTitle_myHome); }
		}

		/// <summary>
		/// Looked up by tag on every access, so it returns null when no showers fragment was added.
		/// </summary>
		public ShowersFragment ShowersFragment { get { return (ShowersFragment) SupportFragmentManager.FindFragmentByTag(k_showerFragTag); } }

		/// <summary>
		/// This getter and the ones below search m_mainView on each call, so they need
		/// _DoCreateView to have inflated it.
		/// </summary>
		public ImageView SafeTemperatureIndicatorIcon { get { return m_mainView.FindViewById<ImageView>(Resource.Id.safeTemperatureIndicatorIcon); } }

		public ImageView AntiLegionellaIcon { get { return m_mainView.FindViewById<ImageView>(Resource.Id.AntiLegionellaIcon); } }

		public Button IncrementButton { get { return m_mainView.FindViewById<Button>(Resource.Id.IncrementButton); } }

		public Button DecrementButton { get { return m_mainView.FindViewById<Button>(Resource.Id.DecrementButton); } }

		public ToggleButton ToggleOnOff { get { return m_mainView.FindViewById<ToggleButton>(Resource.Id.ToggleOnOff); } }

		public RadioButton ManualModeButton { get { return m_mainView.FindViewById<RadioButton>(Resource.Id.ManualModeButton); } }

		public RadioButton ProgramModeButton { get { return m_mainView.FindViewById<RadioButton>(Resource.Id.ProgramModeButton); } }

		/// <summary>
		/// Must return the same button that _DoCreateView made visible: EcoModeButton for WheHp,
		/// the Aqua variant otherwise.
		/// </summary>
		public RadioButton EcoModeButton
		{
			get
			{
				if (AppState.WheType == Entities.eWheType.WheHp)
				{
					return m_mainView.FindViewById<RadioButton>(Resource.Id.EcoModeButton);
				}
				return m_mainView.FindViewById<RadioButton>(Resource.Id.EcoModeButtonAqua);
			}
		}

		public RadioGroup ModeButtonGroup { get { return m_mainView.FindViewById<RadioGroup>(Resource.Id.ModeButtonGroup); } }

		public RelativeLayout KnobGroup { get { return m_mainView.FindViewById<RelativeLayout>(Resource.Id.knobGroup); } }

		public override void OnPause()
		{
			base.OnPause();
			m_pauseHandlerDelegate?.Pause();
		}

		public override void OnResume()
		{
			base.OnResume();
			m_pauseHandlerDelegate?.Resume();
		}

		private void _OnMessageReceived(Message msg)
		{
			// With a missing plant no showers fragment exists, so every message is dropped here,
			// temperature updates included.
			if (ViewModel.Value.IsMissingPlant)
			{
				return;
			}

			if (msg.What == k_updateShowersMsg)
			{
				ShowersFragment.UpdateShowersUI(ViewModel._.DesiredShowers.Value, ViewModel._.HeatRequest.Value, (int) ViewModel._.ReadyShowers);
			}
			else if (msg.What == k_disableSwipeMessage)
			{
				// Only Stop re-enables pager swiping. A Start message does nothing because
				// _Handle_SeekBar_StartTrackingTouch already disabled swiping directly.
				if (msg.Arg1 == (int)eTrackingTouch.Stop)
				{
					IPagerActivity pagerActivity = Activity as IPagerActivity;

					if (pagerActivity != null)
					{
						pagerActivity.SwipeDisabled = false;
					}
				}
			}
			else if (msg.What == k_setSeekBarTempMsg)
			{
				// The knob is read when the message arrives, not when the drag happened, so the
				// command gets the latest position.
				int temperature = m_seekBar.GetDesiredTemp();
				ViewModel._.SetTemperature.Execute(temperature);
			}
		}

		private void _Handle_SeekBar_ProgressChanged(object sender, SeekArcProgressChangedEventArgs e)
		{
			if (!m_started)
			{
				return;
			}

			// Gives instant feedback: a calculator for the current gateway turns the dragged
			// temperature into a showers count, which is drawn at once. Sending the temperature to
			// the view model is left to the suppressor path.
			int temperature = m_seekBar.GetDesiredTemp();
			int showers = ViewModel._.CalculatorFactory._.Create(AppState.CurrentGatewayId).ShowersFromTemperature(temperature);
			ShowersFragment.UpdateShowersUI(showers, ViewModel._.HeatRequest.Value, (int) ViewModel._.ReadyShowers);
			m_seekBarRepeatedEventSuppressor.NotifyEvent(Null.Instance, EventArgs.Empty);
		}

		private void _Handle_ShowersRepeatedEventSuppressor_Survived(object sender, SurvivedEventArgs<Null, EventArgs> e)
		{
			Message msg = m_pauseHandlerDelegate.ObtainMessage(k_updateShowersMsg);
			m_pauseHandlerDelegate.SendMessage(msg);
		}

		private void _Handle_SeekBarRepeatedEventSuppressor_Survived(object sender, SurvivedEventArgs<Null, EventArgs> e)
		{
			Message msg = m_pauseHandlerDelegate.ObtainMessage(k_setSeekBarTempMsg);
			m_pauseHandlerDelegate.SendMessage(msg);
		}

		private void _Handle_TouchRepeatedEventSuppressor_Survived(object sender, SurvivedEventArgs<Null, EventArgs<eTrackingTouch>> e)
		{
			// The enum value travels in Arg1, and _OnMessageReceived never reads the second
			// argument.
			Message msg = m_pauseHandlerDelegate.ObtainMessage(k_disableSwipeMessage, (int) e.Evt.Value, 0 /*ignored*/);
			m_pauseHandlerDelegate.SendMessage(msg);
		}

		private void _Handle_ToggleOnOff_Click(object sender, EventArgs e)
		{
			if (!m_started)
			{
				return;
			}

			if (ViewModel._.IsOn.Value)
			{
				// Turning off goes through a confirmation adapter with the "are you sure" text,
				// while turning on runs without one.
				ViewModel._.TurnOff.Execute(new ConfirmMessageAdapter(Activity, Resources.GetText(Resource.String.AreYouSureWheOff)));
			}
			else
			{
				ViewModel._.TurnOn.Execute();
			}
		}

		private void _Handle_ManualMode_Click(object sender, EventArgs e)
		{
			if (m_started)
			{
				ViewModel._.ManualMode.Execute();
			}
		}

		private void _Handle_ProgramMode_Click(object sender, EventArgs e)
		{
			if (m_started)
			{
				ViewModel._.ProgramMode.Execute();
			}
		}

		private void _Handle_EcoMode_Click(object sender, EventArgs e)
		{
			if (m_started)
			{
				// Eco mode also needs confirmation, whereas manual and program modes execute
				// directly.
				ViewModel._.EcoMode.Execute(new ConfirmMessageAdapter(Activity, Resources.GetText(Resource.String.AreYouSureWheInEco)));
			}
		}

		private void _Handle_SeekBar_StopTrackingTouch(object sender, EventArgs e)
		{
			m_touchRepeatedEventSuppressor.NotifyEvent(Null.Instance, new EventArgs<eTrackingTouch>(eTrackingTouch.Stop));
		}

		private void _Handle_SeekBar_StartTrackingTouch(object sender, EventArgs e)
		{
			// Swiping is disabled immediately so the pager does not take the drag. It comes back
			// only through the Stop message.
			IPagerActivity pagerActivity = Activity as IPagerActivity;

			if (pagerActivity != null)
			{
				pagerActivity.SwipeDisabled = true;
			}

			m_touchRepeatedEventSuppressor.NotifyEvent(Null.Instance, new EventArgs<eTrackingTouch>(eTrackingTouch.Start));

			// When the heater is on in program mode, a toast points to the time program screen,
			// but the touch itself is not blocked here.
			if (ViewModel._.IsOn.Value && ViewModel._.IsProgramMode.Value)
			{
				MessageBox.ShowToast(Activity, ViewModel._.TextProvider._.MsgTemperatureMustBeChangedInTimeProgScreen, longDuration: false);
			}
		}

		private void _Handle_PowerOption_Click(object sender, EventArgs e)
		{
			if (!m_started)
			{
				return;
			}

			// The toggle goes by the view model's IsPowerOptionOn value, not by the button's
			// checked state.
			if (ViewModel._.IsPowerOptionOn.Value)
			{
				ViewModel._.TurnPowerOff.Execute();
			}
			else
			{
				ViewModel._.TurnPowerOn.Execute();
			}
		}

		public void OnPropertyChanged(VwModel sender, string propertyName)
		{
			// A null Activity drops the change; otherwise the UI work is moved onto the UI thread.
			if (Activity == null)
			{
				return;
			}

			Activity.RunOnUiThreadIfRequired(() =>
			{
				// Widgets are updated first, then any message tied to this property is shown.
				m_bindingList.PropagateModelChangesToUI(sender, propertyName);
				MessageBox.EventuallyShowMessage(Activity, sender, propertyName);
			});
		}

		#region IBarCommandHandler

		bool IBarCommandHandler.OnCommand(eBarCommand command)
		{
			// Only ReloadPageData is handled and returns true; any other command returns false.
			if (command == eBarCommand.ReloadPageData)
			{
				ViewModel._.Reload.Execute();

				return true;
			}

			return false;
		}

		#endregion IBarCommandHandler
	}
}
