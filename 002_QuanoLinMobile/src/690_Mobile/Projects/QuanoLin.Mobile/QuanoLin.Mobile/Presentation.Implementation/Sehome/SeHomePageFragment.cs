/*
 * Builds the home page that shows and sets a desired water temperature through a circular seek
 * arc, plus and minus buttons, an on/off toggle, four mode radio buttons and an embedded showers
 * fragment. _DoCreateView inflates the layout, wires widget events to view-model commands and
 * registers bindings that push view-model properties onto the widgets. _DoStartFragment then
 * starts database listening and refreshes the bindings, and _DoStopFragment stops listening;
 * m_started keeps user-input handlers inert outside that window. Arc drags, touch start/stop and
 * showers changes are fed into suppressors, whose Survived handlers post messages through a
 * pause-aware handler to _OnMessageReceived, which applies the change. View-model changes arrive
 * in OnPropertyChanged and are marshalled to the UI thread before reaching the bindings.
 */
using System;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using UtilsLite;
using UtilsLite.Droid;
using UtilsLite.Extensions;
using UtilsLite.Patterns;
using UtilsLite.Patterns.Mvvm;
using QuanoLin.Mobile.Core.Operations;
using QuanoLin.Mobile.Demo;
using QuanoLin.Mobile.Entities.Repos;
using QuanoLin.Mobile.Infrastructure;
using QuanoLin.Mobile.Presentation.SeHome;
using QuanoLin.Mobile.WidgetsLib;

namespace QuanoLin.Mobile
{
    public class SeHomePageFragment : PageFragmentBase, IPropertyChangedListener, IBarCommandHandler
    {
        /// <summary>
        /// Tag under which the showers fragment is added in _DoCreateView and looked up again by
        /// the ShowersFragment property.
        /// </summary>
        const string k_showerFragTag           = "024AC691F3DE4D31819C8667F1811DA7";
        /// <summary>
        /// Message codes dispatched in _OnMessageReceived; each suppressor's Survived handler sends
        /// exactly one of them.
        /// </summary>
        const int    k_updateShowersMsg        = 1;
        const int    k_disableSwipeMessage     = 2;
        const int    k_setSeekBarTempMsg       = 3;
        /// <summary>
        /// Lowest value shown on the arc; desired temperatures below it are drawn at this value.
        /// </summary>
        const int    k_minSeekTemp             = 5;


        public readonly Injectable<IAsyncOperationQueue>          OperationQueue        = new Injectable<IAsyncOperationQueue>();
        public readonly Injectable<Core.Configuration.IAppSettings>   AppSettings  = new Injectable<Core.Configuration.IAppSettings>();
        public readonly Injectable<WaterTemperatureProbeDemo>         WaterTemperatureProbe = new Injectable<WaterTemperatureProbeDemo>();
        public readonly Injectable<IDatabase>                         Database              = new Injectable<IDatabase>();
        public readonly Injectable<SeHomeViewModel> ViewModel = new Injectable<SeHomeViewModel>();

        /// <summary>
        /// True only between _DoStartFragment completing and _DoStopFragment; click and progress
        /// handlers return early while it is false.
        /// </summary>
        bool                                m_started = false;
        Android.Views.View                   m_mainView;
        ISeekArc                             m_seekBar;
        UIBindingList<SeHomeViewModel>       m_bindingList;

        /// <summary>
        /// Three suppressors, one per event stream (touch start/stop, arc progress, showers
        /// values), each with its own constructor argument; their Survived events are hooked in
        /// _DoCreateView.
        /// </summary>
        readonly RepeatedEventSuppressor      <Null, EventArgs<eTrackingTouch>>  m_touchRepeatedEventSuppressor  = new RepeatedEventSuppressor      <Null, EventArgs<eTrackingTouch>> ( 1000 );
        readonly RepeatedEventSuppressor      <Null, EventArgs>                  m_seekBarRepeatedEventSuppressor = new RepeatedEventSuppressor      <Null, EventArgs>                  ( 150 );
        readonly RepeatedEventSuppressor      <Null, EventArgs>                  m_showersRepeatedEventSuppressor = new RepeatedEventSuppressor      <Null, EventArgs>                  ( 500 );
        /// <summary>
        /// Created in _DoCreateView and paused/resumed with the fragment; stays null if creation
        /// exits early, hence the null-conditional calls in OnPause and OnResume.
        /// </summary>
        PauseHandlerDelegate                  m_pauseHandlerDelegate;

        /// <summary>
        /// Looked up on every access, so it yields null when the fragment was never added, as
        /// happens when the plant is missing.
        /// </summary>
        public ShowersFragment ShowersFragment    { get { return (ShowersFragment) SupportFragmentManager.FindFragmentByTag(k_showerFragTag); } }

        /// <summary>
        /// Each widget property runs FindViewById on the inflated view at every access and needs
        /// m_mainView to be set first.
        /// </summary>
        public ImageView       AntiLegionellaIcon     { get { return m_mainView.FindViewById<ImageView> (   Resource.Id.AntiLegionellaImage ); } }
        public Button          IncrementButton        { get { return m_mainView.FindViewById<Button>    (   Resource.Id.incrementButton     ); } }
        public Button          DecrementButton        { get { return m_mainView.FindViewById<Button>    (   Resource.Id.decrementButton     ); } }
        public ToggleButton    ToggleOnOff            { get { return m_mainView.FindViewById<ToggleButton>( Resource.Id.OnOffToggleButton ); } }
        public RadioButton     ImemoryModeButton      { get { return m_mainView.FindViewById<RadioButton>( Resource.Id.ImemoryModeButton ); } }
        public RadioButton     GreenModeButton        { get { return m_mainView.FindViewById<RadioButton>( Resource.Id.GreenModeButton   ); } }
        public RadioButton     ProgramModeButton      { get { return m_mainView.FindViewById<RadioButton>( Resource.Id.ProgramModeButton ); } }
        public RadioButton     BoostModeButton        { get { return m_mainView.FindViewById<RadioButton>( Resource.Id.BoostModeButton   ); } }
        public RadioGroup      ModeButtonGroup        { get { return m_mainView.FindViewById<RadioGroup> ( Resource.Id.ModeButtonGroup   ); } }
        public RelativeLayout  KnobGroup              { get { return m_mainView.FindViewById<RelativeLayout>( Resource.Id.KnobGroup ); } }

        protected override void _DoStartFragment( Bundle bundle, bool swipeOccurred )
        {
            // Without a current gateway the page does no work; _DoCreateView makes the same check,
            // so m_bindingList is never touched here when it was not built.
            if ( AppState.CurrentGatewayId.IsNullOrBlank() )
            {
                Logger.WriteWarning( "App was killed by Android" );
                return;
            }

            ViewModel.Value.StartListeningDbEvents();

            // Pushes the current view-model values through every binding registered in
            // _DoCreateView.
            m_bindingList.RefreshUI();

            m_started = true;
        }

        protected override void _DoStopFragment()
        {
            ViewModel.Value.StopListeningDbEvents();
            m_started = false;
        }

        protected override Android.Views.View _DoCreateView( LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState )
        {
            m_mainView = inflater.Inflate( Resource.Layout.SeHomePage, container, false );

            if ( AppState.CurrentGatewayId.IsNullOrBlank() )
            {
                Logger.WriteWarning( "App was killed by Android" );
                return m_mainView;
            }

            KnobHelper.AdjustKnobContainerWeightIfNeeded( this, KnobGroup );

            // Messages sent through this delegate are delivered to _OnMessageReceived.
            m_pauseHandlerDelegate = new PauseHandlerDelegate( _OnMessageReceived );

            // Each subscription is removed before it is added so that a repeated call of this
            // method leaves one handler per event.
            m_touchRepeatedEventSuppressor.Survived -= _Handle_TouchRepeatedEventSuppressor_Survived;
            m_touchRepeatedEventSuppressor.Survived += _Handle_TouchRepeatedEventSuppressor_Survived;

            m_seekBarRepeatedEventSuppressor.Survived -= _Handle_SeekBarRepeatedEventSuppressor_Survived;
            m_seekBarRepeatedEventSuppressor.Survived += _Handle_SeekBarRepeatedEventSuppressor_Survived;

            m_showersRepeatedEventSuppressor.Survived -= _Handle_ShowersRepeatedEventSuppressor_Survived;
            m_showersRepeatedEventSuppressor.Survived += _Handle_ShowersRepeatedEventSuppressor_Survived;

            m_seekBar = m_mainView.FindViewById<SeekArc>( Resource.Id.SeekBarPi );
            // The arc's minimum settable value is set here and set again to 40 further down; the
            // later call is the one in effect.
            m_seekBar.SetMinSettableTemp( k_minSeekTemp ); 
            m_seekBar.ProgressChanged -= _Handle_SeekBar_ProgressChanged;
            m_seekBar.ProgressChanged += _Handle_SeekBar_ProgressChanged;
            // The second argument converts 32 density-independent pixels to pixels, e.g. 64 on a
            // screen with density 2.0.
            m_seekBar.SetButtonsContainer( m_mainView.FindViewById<LinearLayout>(Resource.Id.NumShowersPannel), ( int ) ( 32 * Resources.DisplayMetrics.Density ) );

            EventHandler incrementAction   = ( sender, e ) =>
                    {
                        // Accepts the stepped value only within 40 to the view model's maximum;
                        // with a maximum of 60, a desired 60 steps to 61, which is outside the
                        // range, so no command runs.
                        var range = Range.Create( 40m, ViewModel.Value.MaxDesiredTemperature.Value ); 
                        int value = m_seekBar.GetDesiredTemp() + 1;
                        if( range.Contains ( value ))
                        { 
                            ViewModel.Value.SetTemperature.Execute(value);
                        }
                    };

            EventHandler decrementAction =   ( sender, e ) =>
                    {
                        var range = Range.Create( 40m, ViewModel.Value.MaxDesiredTemperature.Value );
                        // Mirrors the increment step with the same range; a desired 40 steps to
                        // 39, which falls below the range and is ignored.
                        int value = m_seekBar.GetDesiredTemp() - 1;

                        if (  range.Contains ( value ) )
                        {
                            ViewModel.Value.SetTemperature.Execute ( value );
                        }
                    };

            IncrementButton.Click -= incrementAction;
            IncrementButton.Click += incrementAction;

            DecrementButton.Click -= decrementAction;
            DecrementButton.Click += decrementAction;

            ToggleOnOff.Click -= _Handle_ToggleOnOff_Click;
            ToggleOnOff.Click += _Handle_ToggleOnOff_Click;

            ImemoryModeButton.Click -= _Handle_ImemoryMode_Click;
            ImemoryModeButton.Click += _Handle_ImemoryMode_Click;

            GreenModeButton.Click -= _Handle_GreenMode_Click;
            GreenModeButton.Click += _Handle_GreenMode_Click;

            ProgramModeButton.Click -= _Handle_ProgramMode_Click;
            ProgramModeButton.Click += _Handle_ProgramMode_Click;

            BoostModeButton.Click -= _Handle_BoostMode_Click;
            BoostModeButton.Click += _Handle_BoostMode_Click;

            m_seekBar.SetMinSettableTemp( 40 );
            // Sets the arc range from k_minSeekTemp to the current maximum; the
            // MaxDesiredTemperature binding below repeats this whenever the maximum changes.
            m_seekBar.SetTempRange( k_minSeekTemp, ( int ) ViewModel.Value.MaxDesiredTemperature.Value );
            m_seekBar.StartTrackingTouch -= _Handle_SeekBar_StartTrackingTouch;
            m_seekBar.StartTrackingTouch += _Handle_SeekBar_StartTrackingTouch;
            m_seekBar.StopTrackingTouch  -= _Handle_SeekBar_StopTrackingTouch;
            m_seekBar.StopTrackingTouch  += _Handle_SeekBar_StopTrackingTouch;

            // Bindings added to this list are applied by RefreshUI and by
            // PropagateModelChangesToUI in OnPropertyChanged.
            m_bindingList = ViewModel.Value.BindingList( this );

            m_bindingList.Binding ( x => x.IsMissingPlant ).ToUIElement ( x =>
            {
                // When the plant is missing, an info box is shown and its callback restarts the
                // launcher activity as root on the UI thread.
                if ( x )
                {
                    var missingPlantMsg = Resources.GetString ( Resource.String.MSG_YOUR_PLANT_IS_MISSING );
                    MessageBox.ShowInfo ( Activity, missingPlantMsg, () => ActivityHelper.RunOnUiThreadIfRequired ( Activity, () => AppLauncherActivity.StartAsRoot ( Activity, false )));
                }
            } ).Add();

            m_bindingList.Binding( x => x.IsOn ).ToUIElement( on => m_seekBar.SeekArcMode = on ? eSeekArcMode.On : eSeekArcMode.Off ).Add();
            // The showers fragment may be absent, so this call is skipped when the lookup returns
            // null.
            m_bindingList.Binding( x => x.IsOn ).ToUIElement( on => ShowersFragment?.ShowOrHideMenUnderShowers( on ) ).Add();      
            
            // Three properties feed the same suppressor; the resulting message reads all three
            // current values, so it does not matter which one triggered it.
            m_bindingList.Binding( x => x.ReadyShowers   ).ToUIElement( x => m_showersRepeatedEventSuppressor.NotifyEvent( Null.Instance, EventArgs.Empty ) ).Add();
            m_bindingList.Binding( x => x.DesiredShowers ).ToUIElement( x => m_showersRepeatedEventSuppressor.NotifyEvent( Null.Instance, EventArgs.Empty ) ).Add();
            m_bindingList.Binding( x => x.HeatRequest    ).ToUIElement( x => m_showersRepeatedEventSuppressor.NotifyEvent( Null.Instance, EventArgs.Empty ) ).Add();

            // The knob flag controls only whether touches inside the arc are accepted.
            m_bindingList.Binding( x => x.IsKnobEnabled ).ToUIElement( enabled => m_seekBar.IsTouchInsideEnabled = enabled ).Add();

            m_bindingList.Binding( x => x.IsOn     ).ToUIElement( on       => ToggleOnOff.Checked = on ).Add();
            m_bindingList.Binding( x => x.ModeButtonGroupVisible ).ToUIElement( visible => ModeButtonGroup.Visible( visible ) ).Add();
            m_bindingList.Binding( x => x.IncrementButtonVisible ).ToUIElement( visible => IncrementButton.Visible( visible  ) ).Add();
            m_bindingList.Binding( x => x.DecrementButtonVisible ).ToUIElement( visible => DecrementButton.Visible( visible  ) ).Add();
            m_bindingList.Binding( x => x.WaterTemperature       ).ToUIElement( val => m_seekBar.SetMeasuredTemp( ( int ) val ) ).Add();
            m_bindingList.Binding( x => x.IsImemoryMode          ).ToUIElement( val => ImemoryModeButton.Checked  = val ).Add();
            m_bindingList.Binding( x => x.IsGreenMode            ).ToUIElement( val => GreenModeButton.Checked    = val ).Add();
            m_bindingList.Binding( x => x.IsProgramMode          ).ToUIElement( val => ProgramModeButton.Checked  = val ).Add();
            m_bindingList.Binding( x => x.IsBoostMode            ).ToUIElement( val => BoostModeButton.Checked    = val ).Add();
            m_bindingList.Binding( x => x.MaxDesiredTemperature  ).ToUIElement( val => m_seekBar.SetTempRange ( k_minSeekTemp, ( int ) val ) ).Add();
            m_bindingList.Binding( x => x.IsAntilegionellaRunning).ToUIElement( val => AntiLegionellaIcon.Visible ( val ) ).Add();

            m_bindingList.Binding( x => x.HideDesiredTemperature ).ToUIElement( val => m_seekBar.HideDesiredTemp( val ) ).Add();
            m_bindingList.Binding( x => x.DesiredTemperature  ).ToUIElement( val => 
            {
                // The progress handler is detached while the arc is set from the model so this
                // programmatic change does not schedule a SetTemperature command back to the
                // model; for example, a model value of 3 is drawn as 5.
                m_seekBar.ProgressChanged -= _Handle_SeekBar_ProgressChanged;
                if ( val < k_minSeekTemp )
                {
                    m_seekBar.SetDesiredTemp( k_minSeekTemp );
                }
                else
                {
                    m_seekBar.SetDesiredTemp((int)val);
                }
                m_seekBar.ProgressChanged += _Handle_SeekBar_ProgressChanged;
            }
            ).Add();
            

            // Runs before the IsMissingPlant check below, and the showers fragment is added only
            // when the plant is present.
            ViewModel.Value.Refresh();            

            if ( !ViewModel.Value.IsMissingPlant )
            {
                Android.Support.V4.App.FragmentTransaction fragmentTransaction = SupportFragmentManager.BeginTransaction();

                // MaxShowers is cast to int before being passed to the new showers fragment.
                ShowersFragment SHFragment = ShowersFragment.NewInstance((int) ViewModel.Value.MaxShowers, AppState.WheType, false, false );

                _SafeAddFragment( SHFragment, k_showerFragTag, fragmentTransaction, Resource.Id.showersFrag, null );
                fragmentTransaction.Commit();
            }

            return m_mainView;
        }

        public override bool  SupportsReloadData { get { return true; } }
        public override string PageTitle { get { return Resources.GetString ( Resource.String.HomePage ); } }

        public override void OnPause()
        {
            base.OnPause();
            // The delegate is paused with the fragment and resumed in OnResume.
            m_pauseHandlerDelegate?.Pause();
        }

        public override void OnResume()
        {
            base.OnResume();
            m_pauseHandlerDelegate?.Resume();
        }

        private void _OnMessageReceived ( Message obj )
        {
            // With the plant missing no showers fragment was added, so every message is dropped
            // here rather than acting on it.
            if ( ViewModel.Value.IsMissingPlant )
            {
                return;
            }

            if ( obj.What == k_updateShowersMsg )
            {
                ShowersFragment.UpdateShowersUI ( ViewModel.Value.DesiredShowers, ViewModel.Value.HeatRequest, ViewModel.Value.ReadyShowers );
            }
            else if ( obj.What == k_disableSwipeMessage )
            {
                // Arg1 is 1 only for a touch stop, which re-enables swiping; a start message
                // carries 0, and swiping was already disabled directly when the touch began.
                if ( obj.Arg1 == 1 )
                {
                    var act = Activity as IPagerActivity;
                    if ( act != null )
                    {
                        act.SwipeDisabled = false;
                    }
                }
            }
            else if ( obj.What == k_setSeekBarTempMsg )
            {
                // Reads the arc's value when the message is handled, not when the drag happened,
                // so the command carries the latest position.
                int setPointW1 = m_seekBar.GetDesiredTemp ();
                ViewModel.Value.SetTemperature.Execute( setPointW1 );
            }
        }

        void _Handle_SeekBar_ProgressChanged ( object sender, SeekArcProgressChangedEventArgs e )
        {
            if ( !m_started )
            {
                return;
            }

            // Converts the arc value to a shower count with a calculator for the current gateway
            // and shows it at once, while sending the temperature itself is left to the
            // suppressor's message.
            int temp = m_seekBar.GetDesiredTemp();

            int shower = ViewModel.Value.CalculatorFactory.Create ( AppState.CurrentGatewayId ).ShowersFromTemperature ( temp );

            ShowersFragment.UpdateShowersUI( shower, ViewModel.Value.HeatRequest, ViewModel.Value.ReadyShowers );

            m_seekBarRepeatedEventSuppressor.NotifyEvent ( Null.Instance, EventArgs.Empty );
        }

        void _Handle_ShowersRepeatedEventSuppressor_Survived ( object sender, SurvivedEventArgs<Null, EventArgs> e )
        {
            var msg = m_pauseHandlerDelegate.ObtainMessage( k_updateShowersMsg );
            m_pauseHandlerDelegate.SendMessage( msg );
        }

        void _Handle_SeekBarRepeatedEventSuppressor_Survived ( object sender, SurvivedEventArgs<Null, EventArgs> e )
        {
            var msg = m_pauseHandlerDelegate.ObtainMessage(k_setSeekBarTempMsg);
            m_pauseHandlerDelegate.SendMessage(msg);
        }

        void _Handle_TouchRepeatedEventSuppressor_Survived( object sender, SurvivedEventArgs<Null, EventArgs<eTrackingTouch>> e )
        {
            // Encodes the tracked touch as Arg1: 1 for stop, 0 for start.
            var msg = m_pauseHandlerDelegate.ObtainMessage( k_disableSwipeMessage, e.Evt.Value == eTrackingTouch.Stop ? 1 : 0, 0 );
            m_pauseHandlerDelegate.SendMessage(msg);
        }

        void _Handle_ToggleOnOff_Click( object sender, EventArgs e )
        {
            if ( !m_started )
            {
                return;
            }

            // Turning off passes a confirmation adapter built from the popup title, while turning
            // on runs the command without one.
            if ( ViewModel.Value.IsOn )
            {
                ViewModel.Value.TurnOff.Execute( new ConfirmMessageAdapter(Activity, Resources.GetText( Resource.String.ON_OFF_TOOGLE_POPUP_TITLE )) );
            }
            else
            {
                ViewModel.Value.TurnOn.Execute();
            }
        }

        private void _Handle_GreenMode_Click( object sender, EventArgs e )
        {
            if ( !m_started ) return;

            // skip confirmation
            ViewModel.Value.GreenMode.Execute();
        }

        private void _Handle_ImemoryMode_Click( object sender, EventArgs e )
        {
            if ( !m_started ) return;

            // Only this mode passes a confirmation adapter; the boost command is also run without
            // one.
            ViewModel.Value.ImemoryMode.Execute( new ConfirmMessageAdapter ( Activity, Resources.GetText ( Resource.String.MSG_IMEMORY_MODE_POPUP_TITLE ) ) );
        }

        private void _Handle_ProgramMode_Click( object sender, EventArgs e )
        {
            if ( !m_started ) return;

            // skip confirmation
            ViewModel.Value.ProgramMode.Execute();
        }

        private void _Handle_BoostMode_Click( object sender, EventArgs e )
        {
            if ( !m_started ) return;

            ViewModel.Value.BoostMode.Execute();
        }

        void _Handle_SeekBar_StopTrackingTouch( object sender, EventArgs e )
        {
            m_touchRepeatedEventSuppressor.NotifyEvent( Null.Instance, new EventArgs<eTrackingTouch>( eTrackingTouch.Stop ) );
        }

        void _Handle_SeekBar_StartTrackingTouch( object sender, EventArgs e )
        {
            // Swiping is disabled immediately so the pager does not take the drag; it is
            // re-enabled only through the delayed stop message.
            var act = Activity as IPagerActivity;
            if ( act != null )
            {
                act.SwipeDisabled = true;
            }

            m_touchRepeatedEventSuppressor.NotifyEvent( Null.Instance, new EventArgs<eTrackingTouch>( eTrackingTouch.Start ) );

            // In program mode the arc is still dragged, but a toast tells the user the temperature
            // must be changed on the time program screen.
            if ( ViewModel.Value.IsOn && ViewModel.Value.IsProgramMode )
            {
                MessageBox.ShowToast(Activity, ViewModel.Value.TextProvider.Value.MsgTemperatureMustBeChangedInTimeProgScreen, false);
            }
        }

        public void OnPropertyChanged( VwModel sender, string propertyName )
        {
            // A null Activity means the fragment is detached, so model changes are ignored.
            if (Activity == null)
            {
                return;
            }

            // Property changes may arrive off the UI thread; both the binding update and any
            // message box run on it.
            ActivityHelper.RunOnUiThreadIfRequired( Activity, () =>
            {
                m_bindingList.PropagateModelChangesToUI( sender, propertyName );
                MessageBoxHelper.EventuallyShowMessage( MessageBox, Activity, sender, propertyName );
            } );
        }

        bool IBarCommandHandler.OnCommand( eBarCommand command )
        {
            // Only ReloadPageData is handled; true marks the command as consumed, and false leaves
            // any other command to other handlers.
            if ( command == eBarCommand.ReloadPageData )
            { 
                 ViewModel.Value.Reload.Execute();
                 return true;
            }
            return false;
        }

        /// <summary>
        /// Carried by the touch suppressor's events to tell
        /// _Handle_TouchRepeatedEventSuppressor_Survived whether tracking began or ended.
        /// </summary>
        enum eTrackingTouch { Start, Stop }
    }
}
