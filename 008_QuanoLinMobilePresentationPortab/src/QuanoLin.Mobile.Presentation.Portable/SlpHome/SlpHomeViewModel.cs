/*
 * Mirrors the current gateway's SlpPlantData and Slp settings into observable properties, and
 * turns each user action into an operation on the shared queue, each built from a fresh AppState
 * snapshot. The raw properties are set in _Refresh. The constructor derives the rest from them
 * (the effective holiday and modes, the knob and button visibility, the operative mode state and
 * options, and the holiday text) and ties each command's enabled state to them. Updates arrive
 * through the database: StartListeningDbEvents subscribes to entity added and changed events and
 * refreshes at once. Each later SlpPlantData change for the current gateway re-runs _Refresh with
 * that gateway's settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuanoLin.Mobile.Core;
using QuanoLin.Mobile.Core.Operations;
using QuanoLin.Mobile.Core.Services.CachePolicies;
using QuanoLin.Mobile.Entities;
using QuanoLin.Mobile.Entities.Repos;
using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Extensions;
using UtilsLite.Patterns;
using UtilsLite.Patterns.Mvvm;

namespace QuanoLin.Mobile.Presentation.SlpHome
{
    /// <summary>
    /// The home page of a Slp heat pump water heater (SlpHomePageFragment): on/off, program and manual modes,
    /// boost, holiday, the operative mode and the desired (comfort) temperature.
    /// </summary>
    public class SlpHomeViewModel : VwModelWithMessage, IDbEventsObserver
    {
        /// <summary>How the operative mode button shows: usable, shown but locked (boost, holiday), or hidden (off).</summary>
        public enum eOperativeModeState
        {
            On,
            Off,
            Hidden
        }

        /// <summary>
        /// Shown as the desired temperature while the plant is off, in place of the processed
        /// requested temperature.
        /// </summary>
        private const decimal k_offDesiredTemperature = 5m;

        /// <summary>
        /// This order is the order of OperativeModeOptions. In program mode, the modes for which
        /// IsNotSupportedByProgramMode is true are left out.
        /// </summary>
        private static readonly eSlpOperativeMode[] ms_operativeModes =
        {
            eSlpOperativeMode.Green,
            eSlpOperativeMode.Comfort,
            eSlpOperativeMode.Fast,
            eSlpOperativeMode.Auto,
            eSlpOperativeMode.HcHp
        };

        public readonly Injectable<ISlpHomeTextProvider>               TextProvider = new Injectable<ISlpHomeTextProvider>();
        public readonly Injectable<ReadOnlyAppState>                   AppState = new Injectable<ReadOnlyAppState>();
        public readonly Injectable<IAsyncOperationQueue>               OperationQueue = new Injectable<IAsyncOperationQueue>();
        public readonly Injectable<IDatabase>                          Database = new Injectable<IDatabase>();

        public ObservableProperty<bool>      IsOn                                     { get; protected set; }
        public IMvvmCommand                  TurnOn                                   { get; protected set; }
        public IMvvmCommand                  TurnOff                                  { get; protected set; }

        public ObservableProperty<decimal>   WaterTemperature                         { get; protected set; }
        public ObservableProperty<decimal>   DesiredTemperature                       { get; protected set; }
        public ObservableProperty<decimal>   MaxDesiredTemperature                    { get; protected set; }
        public ObservableProperty<decimal>   MinDesiredTemperature                    { get; protected set; }
        public ObservableProperty<bool>      IsHeating                                { get; protected set; }
        public ObservableProperty<bool>      ShowAntilegionellaIcon                   { get; protected set; }

        public ObservableProperty<bool>      IsKnobInteractionEnabled                 { get; protected set; }
        public ObservableProperty<bool>      KnobDisabled                             { get; protected set; }
        public ObservableProperty<bool>      HideDesiredTemperature                   { get; protected set; }
        public ObservableProperty<bool>      ModeButtonGroupVisible                   { get; protected set; }
        public ObservableProperty<bool>      IncrementButtonVisible                   { get; protected set; }
        public ObservableProperty<bool>      DecrementButtonVisible                   { get; protected set; }

        public ObservableProperty<bool>      IsProgramMode                            { get; protected set; }
        public ObservableProperty<bool>      IsManualMode                             { get; protected set; }
        public ObservableProperty<bool>      IsBoostMode                              { get; protected set; }
        public ObservableProperty<DateTime?> Holiday                                  { get; protected set; }
        public ObservableProperty<bool>      IsHolidayComputed                        { get; protected set; }
        public ObservableProperty<bool>      IsProgramModeComputed                    { get; protected set; }
        public ObservableProperty<bool>      IsManualModeComputed                     { get; protected set; }
        public ObservableProperty<string>    HolidayFormatted                         { get; protected set; }

        public ObservableProperty<eSlpOperativeMode>              OperativeMode        { get; protected set; }
        public ObservableProperty<eOperativeModeState>            OperativeModeState   { get; protected set; }
        public ObservableProperty<IEnumerable<eSlpOperativeMode>> OperativeModeOptions { get; protected set; }

        public IMvvmCommand                  ProgramMode                              { get; protected set; }
        public IMvvmCommand                  ManualMode                               { get; protected set; }
        public IMvvmCommand                  TurnOnBoost                              { get; protected set; }
        public IMvvmCommand                  TurnOffBoost                             { get; protected set; }
        public IMvvmCommand                  SetHoliday                               { get; protected set; }
        public IMvvmCommand                  ResetHoliday                             { get; protected set; }
        public IMvvmCommand                  GreenOperativeMode                       { get; protected set; }
        public IMvvmCommand                  ComfortOperativeMode                     { get; protected set; }
        public IMvvmCommand                  FastOperativeMode                        { get; protected set; }
        public IMvvmCommand                  AutoOperativeMode                        { get; protected set; }
        public IMvvmCommand                  HcHpOperativeMode                        { get; protected set; }
        public IMvvmCommand                  SetTemperature                           { get; protected set; }
        public IMvvmCommand                  Reload                                   { get; protected set; }

        public ObservableProperty<bool>      IsMissingPlant                           { get; protected set; }

        #region construct
        public SlpHomeViewModel()
        {
            // Subscribed in the constructor, so the handler also covers the first refresh that
            // sets a maximum.
            MaxDesiredTemperature.Changed += _Handle_MaxDesiredTemperature_Changed;

            // A holiday only counts while the plant is on. The bool properties are used directly
            // in these expressions, which relies on an implicit conversion of
            // ObservableProperty<bool>.
            this.Compute(x => x.IsHolidayComputed)
                .DependsOn(x => x.IsOn)
                .DependsOn(x => x.Holiday)
                    .Apply(mod => mod.IsOn && mod.Holiday.Value != null);

            // An effective holiday makes both effective modes false. So while on holiday, both the
            // ProgramMode and ManualMode commands are enabled.
            this.Compute(x => x.IsProgramModeComputed)
                .DependsOn(x => x.IsProgramMode)
                .DependsOn(x => x.IsHolidayComputed)
                    .Apply(mod => mod.IsProgramMode && !mod.IsHolidayComputed);

            this.Compute(x => x.IsManualModeComputed)
                .DependsOn(x => x.IsManualMode)
                .DependsOn(x => x.IsHolidayComputed)
                    .Apply(mod => mod.IsManualMode && !mod.IsHolidayComputed);

            this.Compute(x => x.ModeButtonGroupVisible)
                .DependsOn(x => x.IsOn)
                    .Apply(mod => mod.IsOn);

            // The knob works only when the plant is on, not in program mode, and not on holiday.
            // KnobDisabled and both step buttons all follow from this one value.
            this.Compute(x => x.IsKnobInteractionEnabled)
                .DependsOn(x => x.IsOn)
                .DependsOn(x => x.IsProgramMode)
                .DependsOn(x => x.IsHolidayComputed)
                    .Apply(mod => mod.IsOn && !mod.IsProgramMode && !mod.IsHolidayComputed);

            this.Compute(x => x.KnobDisabled)
                .DependsOn(x => x.IsKnobInteractionEnabled)
                    .Apply(mod => !mod.IsKnobInteractionEnabled);

            this.Compute(x => x.IncrementButtonVisible)
                .DependsOn(x => x.IsKnobInteractionEnabled)
                    .Apply(mod => mod.IsKnobInteractionEnabled);

            this.Compute(x => x.DecrementButtonVisible)
                .DependsOn(x => x.IsKnobInteractionEnabled)
                    .Apply(mod => mod.IsKnobInteractionEnabled);

            // The desired temperature is hidden when the plant is off or on holiday.
            this.Compute(x => x.HideDesiredTemperature)
                .DependsOn(x => x.IsOn)
                .DependsOn(x => x.IsHolidayComputed)
                    .Apply(mod => !mod.IsOn || mod.IsHolidayComputed);

            this.Compute(x => x.OperativeModeState)
                .DependsOn(x => x.IsOn)
                .DependsOn(x => x.IsBoostMode)
                .DependsOn(x => x.IsHolidayComputed)
                    .Apply(_OperativeModeState);

            // Evaluate computes the options once during construction, so the list exists before
            // IsProgramMode first changes. None of the other computed values has this call.
            this.Compute(x => x.OperativeModeOptions)
                .DependsOn(x => x.IsProgramMode)
                    .Apply(mod => ms_operativeModes.Where(m => !mod.IsProgramMode || !m.IsNotSupportedByProgramMode()).ToList())
                    .Evaluate();

            // Depends on boost as well, because boost changes the wording of the holiday text.
            this.Compute(x => x.HolidayFormatted)
                .DependsOn(x => x.Holiday)
                .DependsOn(x => x.IsBoostMode)
                    .Apply(_HolidayFormatted);

            this.Command(x => x.TurnOn)
                .DependsOn(m => m.IsOn)
                .Enabled(m => !m.IsOn)
                .Execute(_TurnOn);

            this.Command(x => x.TurnOff)
                .DependsOn(m => m.IsOn)
                .Enabled(m => m.IsOn)
                .Execute(_TurnOff);

            // Program mode can be chosen while the plant is on, unless program mode is already
            // effective.
            this.Command(x => x.ProgramMode)
                .DependsOn(m => m.IsOn)
                .DependsOn(m => m.IsProgramModeComputed)
                .Enabled(m => m.IsOn && !m.IsProgramModeComputed)
                .Execute(_ProgramMode);

            this.Command(x => x.ManualMode)
                .DependsOn(m => m.IsOn)
                .DependsOn(m => m.IsManualModeComputed)
                .Enabled(m => m.IsOn && !m.IsManualModeComputed)
                .Execute(_ManualMode);

            this.Command(x => x.TurnOnBoost)
                .DependsOn(m => m.IsOn)
                .DependsOn(m => m.IsBoostMode)
                .Enabled(m => m.IsOn && !m.IsBoostMode)
                .Execute(_TurnOnBoost);

            this.Command(x => x.TurnOffBoost)
                .DependsOn(m => m.IsOn)
                .DependsOn(m => m.IsBoostMode)
                .Enabled(m => m.IsOn && m.IsBoostMode)
                .Execute(_TurnOffBoost);

            this.Command(x => x.SetHoliday)
                .DependsOn(m => m.IsOn)
                .Enabled(m => m.IsOn)
                .Execute(_SetHoliday);

            this.Command(x => x.ResetHoliday)
                .DependsOn(m => m.IsOn)
                .DependsOn(m => m.Holiday)
                .Enabled(m => m.IsOn && m.Holiday.Value != null)
                .Execute(_ResetHoliday);

            // All five operative mode commands need the state On, meaning the plant is on with no
            // boost and no effective holiday.
            this.Command(x => x.GreenOperativeMode)
                .DependsOn(m => m.OperativeModeState)
                .Enabled(m => m.OperativeModeState.Value == eOperativeModeState.On)
                .Execute(args => _SetOperativeMode(eSlpOperativeMode.Green, TextProvider._.MsgGreenModeActivated));

            this.Command(x => x.ComfortOperativeMode)
                .DependsOn(m => m.OperativeModeState)
                .Enabled(m => m.OperativeModeState.Value == eOperativeModeState.On)
                .Execute(args => _SetOperativeMode(eSlpOperativeMode.Comfort, TextProvider._.MsgComfortModeActivated));

            this.Command(x => x.FastOperativeMode)
                .DependsOn(m => m.OperativeModeState)
                .Enabled(m => m.OperativeModeState.Value == eOperativeModeState.On)
                .Execute(args => _SetOperativeMode(eSlpOperativeMode.Fast, TextProvider._.MsgFastModeActivated));

            this.Command(x => x.HcHpOperativeMode)
                .DependsOn(m => m.OperativeModeState)
                .Enabled(m => m.OperativeModeState.Value == eOperativeModeState.On)
                .Execute(args => _SetOperativeMode(eSlpOperativeMode.HcHp, TextProvider._.MsgHcHpModeActivated));

            // Auto goes through _AutoOperativeMode, which may ask for confirmation before queuing.
            this.Command(x => x.AutoOperativeMode)
                .DependsOn(m => m.OperativeModeState)
                .Enabled(m => m.OperativeModeState.Value == eOperativeModeState.On)
                .Execute(_AutoOperativeMode);

            this.Command(x => x.SetTemperature)
                .DependsOn(x => x.IsOn)
                .Enabled(m => m.IsOn)
                .Execute(_SetTemperature);

            // Always enabled. _Reload itself drops the request when a reload is already pending.
            this.Command(x => x.Reload)
                .AlwaysEnabled()
                .Execute(_Reload);
        }

        /// <summary>
        /// Hidden when the plant is off. Off, meaning shown but locked, when boost or an effective
        /// holiday is on. Otherwise On. For example, plant on with boost on gives Off.
        /// </summary>
        private static eOperativeModeState _OperativeModeState(SlpHomeViewModel mod)
        {
            if (!mod.IsOn)
                return eOperativeModeState.Hidden;

            if (mod.IsBoostMode || mod.IsHolidayComputed)
                return eOperativeModeState.Off;

            return eOperativeModeState.On;
        }

        /// <summary>
        /// Empty without a holiday. While boost is on, it is the notice that the holiday starts
        /// after boost. Otherwise it is the holiday text with the end date in the current culture's
        /// short date format ("d").
        /// </summary>
        private string _HolidayFormatted(SlpHomeViewModel mod)
        {
            if (mod.Holiday.Value == null)
                return string.Empty;

            if (mod.IsBoostMode)
                return TextProvider._.HolidayWillBeActivatedAfterBoost;

            return TextProvider._.HolidayUntil.FormatMe(mod.Holiday.Value.Value.ToString("d"));
        }

        private void _PulseDesiredTemperature()
        {
            DesiredTemperature.Pulse();
        }

        /// <summary>
        /// Every notice on this page uses the warning icon with a single OK button.
        /// </summary>
        private void _ShowWarning(string msg)
        {
            UserMessage.Show(msg, UtilsLite.Patterns.Mvvm.UserMessage.eIcon.Warning, UtilsLite.Patterns.Mvvm.UserMessage.eStyle.Ok);
        }

        private void _TurnOn(object[] obj)
        {
            OperationQueue._.Enqueue(new SlpTurnOnAsyncOperation(AppState._.TakeSnapshot()));
        }

        /// <summary>
        /// When an IConfirmMessage is among the arguments, turning off waits for the user's answer.
        /// Declining pulses IsOn, re-announcing the unchanged state. Without a confirm message the
        /// operation is queued at once.
        /// </summary>
        private void _TurnOff(object[] obj)
        {
            var msg = obj.OfType<IConfirmMessage>().FirstOrDefault();

            if (msg != null)
                msg.Show(() => OperationQueue._.Enqueue(new SlpTurnOffAsyncOperation(AppState._.TakeSnapshot())),
                         () => IsOn.Pulse());
            else
                OperationQueue._.Enqueue(new SlpTurnOffAsyncOperation(AppState._.TakeSnapshot()));
        }

        private void _ProgramMode(object[] obj)
        {
            // _PulseDesiredTemperature is handed to the queue along with the operation. The
            // message is shown as soon as the operation is queued.
            OperationQueue._.Enqueue(new SlpSetProgramModeAsyncOperation(AppState._.TakeSnapshot()), _PulseDesiredTemperature);
            _ShowWarning(TextProvider._.MsgProgramModeActivated);
        }

        private void _ManualMode(object[] obj)
        {
            OperationQueue._.Enqueue(new SlpSetManualModeAsyncOperation(AppState._.TakeSnapshot()), _PulseDesiredTemperature);
            _ShowWarning(TextProvider._.MsgManualModeActivated);
        }

        private void _TurnOnBoost(object[] obj)
        {
            OperationQueue._.Enqueue(new SlpTurnOnBoostAsyncOperation(AppState._.TakeSnapshot()), _PulseDesiredTemperature);
            _ShowWarning(TextProvider._.MsgBoostModeActivated);
        }

        private void _TurnOffBoost(object[] obj)
        {
            OperationQueue._.Enqueue(new SlpTurnOffBoostAsyncOperation(AppState._.TakeSnapshot()), _PulseDesiredTemperature);
            _ShowWarning(TextProvider._.MsgBoostModeDeactivated);
        }

        private void _SetHoliday(object[] obj)
        {
            // A DateTime argument is required, and the first one found is the holiday's end.
            var until = obj.OfType<DateTime>().First();

            OperationQueue._.Enqueue(new SlpSetHolidayAsyncOperation(AppState._.TakeSnapshot(), until));
        }

        private void _ResetHoliday(object[] obj)
        {
            // A null end date clears the holiday through the same operation that sets it.
            OperationQueue._.Enqueue(new SlpSetHolidayAsyncOperation(AppState._.TakeSnapshot(), null));
        }

        private void _SetOperativeMode(eSlpOperativeMode newMode, string msg)
        {
            OperationQueue._.Enqueue(new SlpSetOperativeModeAsyncOperation(AppState._.TakeSnapshot(), newMode), _PulseDesiredTemperature);
            _ShowWarning(msg);
        }

        /// <summary>
        /// Follows the same confirm pattern as turning off. Declining pulses OperativeMode.
        /// Accepting sets Auto and shows the IMemory message.
        /// </summary>
        private void _AutoOperativeMode(object[] obj)
        {
            var msg = obj.OfType<IConfirmMessage>().FirstOrDefault();

            if (msg != null)
                msg.Show(() => _SetOperativeMode(eSlpOperativeMode.Auto, TextProvider._.MsgIMemoryModeActivated),
                         () => OperativeMode.Pulse());
            else
                _SetOperativeMode(eSlpOperativeMode.Auto, TextProvider._.MsgIMemoryModeActivated);
        }

        /// <summary>
        /// Requires exactly one argument, the dialled value. In program mode nothing is queued: a
        /// warning points to the time programme screen and the knob is pulsed back. Out-of-range
        /// values are clamped with a warning. With limits of 40–65, a request of 70 queues 65 and a
        /// request of 35 queues 40.
        /// </summary>
        private void _SetTemperature(object[] obj)
        {
            Check.That<PreCondition>().WithId("261210190201").IsTrue(obj.Length == 1);

            if (IsProgramMode)
            {
                _ShowWarning(TextProvider._.MsgTemperatureMustBeChangedInTimeProgScreen);
                _PulseDesiredTemperature();
                return;
            }

            var newVal = Convert.ToDecimal(obj.First());
            // Set only when the value was clamped. The queue callback then pulses
            // DesiredTemperature; an in-range value needs no pulse.
            var coerceValue = false;

            // Checks against the limits currently held in the properties, which _Refresh takes
            // from the settings. The maximum is checked first, so if min were above max, a value
            // above max would become max.
            if (newVal > MaxDesiredTemperature.Value)
            {
                coerceValue = true;
                newVal = MaxDesiredTemperature.Value;
                _ShowWarning(TextProvider._.MsgTemperatureCannotBeGreaterThanFormatted.FormatMe(MaxDesiredTemperature.Value));
            }
            else if (newVal < MinDesiredTemperature.Value)
            {
                coerceValue = true;
                newVal = MinDesiredTemperature.Value;
                _ShowWarning(TextProvider._.MsgTemperatureCannotBeLessThanFormatted.FormatMe(MinDesiredTemperature.Value));
            }

            OperationQueue._.Enqueue(new SlpSetTemperaturesAsyncOperation(AppState._.TakeSnapshot(), newVal), () =>
            {
                if (coerceValue)
                    _PulseDesiredTemperature();
            });
        }

        private void _Reload(object[] obj)
        {
            // At most one reload is pending at a time: a second request while one waits in the
            // queue does nothing.
            if (OperationQueue._.AnyPendingOperations(x => x.Id == eOperationId.SlpReloadHome))
                return;

            // AlwaysExpired makes the reload ignore cached data.
            OperationQueue._.Enqueue(new SlpReloadHomeAsyncOperation(AppState._.TakeSnapshot(), CacheExpirationPolicy.AlwaysExpired));
        }

        private void _Refresh(SlpPlantData plantData, IList<PlantSetting> settings)
        {
            // Once a missing plant has been seen, no later refresh updates the properties. Nothing
            // in this class clears IsMissingPlant.
            if (IsMissingPlant.Value)
                return;

            IsOn.Value = plantData.On;
            IsBoostMode.Value = plantData.BoostOn;
            IsProgramMode.Value = plantData.PlantMode == eSlpPlantMode.Program;
            IsManualMode.Value = plantData.PlantMode == eSlpPlantMode.Manual;
            Holiday.Value = plantData.HolidayUntil;
            OperativeMode.Value = plantData.OperativeMode;
            // Heating includes a pending heat pump. Both the heating and antilegionella flags are
            // false when the plant is off, whatever HpState says.
            IsHeating.Value = plantData.On && (plantData.HpState == eSlpHpState.Heating || plantData.HpState == eSlpHpState.Pending);
            ShowAntilegionellaIcon.Value = plantData.On && plantData.HpState == eSlpHpState.AntilegionellaOn;

            // Null settings, or a setting that is absent, keep the previous limits.
            if (settings != null)
            {
                var max = settings.FirstOrDefault(x => x.SettingId == ePlantSettingId.SlpMaxSetpointTemperature);
                if (max != null)
                    MaxDesiredTemperature.Value = max.Value;

                var min = settings.FirstOrDefault(x => x.SettingId == ePlantSettingId.SlpMinSetpointTemperature);
                if (min != null)
                    MinDesiredTemperature.Value = min.Value;
            }

            // When the plant is off, the desired temperature is the 5 °C placeholder, not the
            // requested value.
            DesiredTemperature.Value = plantData.On ? plantData.ProcessedRequestedTemperature : k_offDesiredTemperature;
            WaterTemperature.Value = plantData.WaterTemperature;
        }
        #endregion construct

        #region db events
        public void Refresh()
        {
            var snapshot = AppState._.TakeSnapshot();

            // A blank current gateway id skips the refresh entirely.
            if (snapshot.CurrentGatewayId.IsNullOrBlank(true))
                return;

            try
            {
                // The Plants lookup is there for the MissingPlantException handled below. Only the
                // Slp data row and the settings feed _Refresh.
                Database._.Plants.Get(snapshot.CurrentGatewayId);
                var plantData = Database._.SlpPlantData.Get(snapshot.CurrentGatewayId);
                _Refresh(plantData, Database._.PlantSettings.Where(snapshot.CurrentGatewayId));
            }
            catch (MissingPlantException)
            {
                IsMissingPlant.Value = true;
            }
        }

        public void StartListeningDbEvents()
        {
            // Unsubscribes first, so calling this twice does not attach the handler twice.
            // Removing a handler that is not attached does nothing on a .NET event.
            StopListeningDbEvents();
            Database._.EntityAdded += _Handle_Database_EntityAddedOrUpdated;
            Database._.EntityChanged += _Handle_Database_EntityAddedOrUpdated;
            // Refreshes at once, so the page shows the stored state without waiting for the next
            // change.
            Refresh();
        }

        public void StopListeningDbEvents()
        {
            Database._.EntityAdded -= _Handle_Database_EntityAddedOrUpdated;
            Database._.EntityChanged -= _Handle_Database_EntityAddedOrUpdated;
        }

        private void _Handle_Database_EntityAddedOrUpdated(object sender, EventArgs<IEntity> e)
        {
            var plantData = e.Value as SlpPlantData;

            // Only an SlpPlantData entity for the current gateway triggers a refresh. A change to
            // a PlantSetting alone does not, so new limits appear with the next plant data change
            // or Refresh.
            if (plantData != null && (plantData.GatewayId == AppState._.CurrentGatewayId))
                _Refresh(plantData, Database._.PlantSettings.Where(plantData.GatewayId));
        }

        private void _Handle_MaxDesiredTemperature_Changed(object sender, EventArgs e)
        {
            // Both temperatures are pulsed without changing their values, so their bindings are
            // notified of the new maximum.
            DesiredTemperature.Pulse();
            WaterTemperature.Pulse();
        }
        #endregion
    }
}
