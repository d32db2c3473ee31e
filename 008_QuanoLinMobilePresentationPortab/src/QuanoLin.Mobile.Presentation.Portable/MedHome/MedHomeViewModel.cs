/*
 * Shows the current gateway's water heater record as observable properties and turns user commands
 * into operations placed on the async queue, each built from a snapshot of the app state. Data
 * comes in through Refresh, which StartListeningDbEvents calls; Refresh loads the plant data and
 * its settings, and after that the database event handler passes on updates for the current
 * gateway, but only once the settings are loaded. Visibility and command enabling are computed
 * from IsOn and the mode flags. Commands never set these properties themselves: values change only
 * when new plant data arrives, and pulses push the current values back to the view after an
 * operation completes or a confirmation is declined. Once a plant is found missing, IsMissingPlant
 * stays set and refreshes stop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuanoLin.Mobile.Core;
using QuanoLin.Mobile.Core.Operations;
using QuanoLin.Mobile.Core.Services;
using QuanoLin.Mobile.Core.Services.CachePolicies;
using QuanoLin.Mobile.Entities;
using QuanoLin.Mobile.Entities.Repos;
using QuanoLin.Mobile.Presentation.Infrastructure;
using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Extensions;
using UtilsLite.Patterns;
using UtilsLite.Patterns.Mvvm;

namespace QuanoLin.Mobile.Presentation.MedHome
{
    /// <summary>
    /// The home page of a Med water heater (MedHomePageFragment): on/off, manual, program and eco modes,
    /// the power option, the desired temperature and the showers it gives.
    /// </summary>
    public class MedHomeViewModel : VwModelWithMessage, IDbEventsObserver
    {
        /// <summary>
        /// While the heater is off, the desired temperature shows this value instead of the plant's
        /// setpoint.
        /// </summary>
        private const decimal k_offDesiredTemperature = 5m;

        /// <summary>
        /// Settings of the current gateway, loaded in Refresh. It stays null until then, and the
        /// event handler waits for it because _Refresh reads the maximum setpoint from it.
        /// </summary>
        private IList<PlantSetting> m_settings;

        public readonly Injectable<IMedHomeTextProvider>               TextProvider = new Injectable<IMedHomeTextProvider>();
        public readonly Injectable<IRemainingTimeTextProvider>         RemainingTimeTextProvider = new Injectable<IRemainingTimeTextProvider>();
        public readonly Injectable<ReadOnlyAppState>                   AppState = new Injectable<ReadOnlyAppState>();
        /// <summary>
        /// Every command goes through this queue; the optional second argument given to Enqueue is
        /// a callback run for that operation.
        /// </summary>
        public readonly Injectable<IAsyncOperationQueue>               OperationQueue = new Injectable<IAsyncOperationQueue>();
        public readonly Injectable<IDatabase>                          Database = new Injectable<IDatabase>();
        public readonly Injectable<IWheCalculatorFactory>              CalculatorFactory = new Injectable<IWheCalculatorFactory>();

        /// <summary>
        /// Most computed visibilities and command enablings depend on this flag.
        /// </summary>
        public ObservableProperty<bool>      IsOn                                     { get; protected set; }
        public IMvvmCommand                  TurnOn                                   { get; protected set; }
        public IMvvmCommand                  TurnOff                                  { get; protected set; }

        public ObservableProperty<int>       MaxShowers                               { get; protected set; }
        public ObservableProperty<int>       DesiredShowers                           { get; protected set; }
        public ObservableProperty<int>       ReadyShowers                             { get; protected set; }
        public ObservableProperty<bool>      HeatRequest                              { get; protected set; }
        public ObservableProperty<decimal>   WaterTemperature                         { get; protected set; }
        public ObservableProperty<decimal>   DesiredTemperature                       { get; protected set; }
        /// <summary>
        /// Taken from the max-setpoint plant setting; 0 means no maximum is known, and then neither
        /// the clamp nor the cap applies.
        /// </summary>
        public ObservableProperty<decimal>   MaxDesiredTemperature                    { get; protected set; }
        public ObservableProperty<bool>      IsKnobEnabled                            { get; protected set; }
        public ObservableProperty<string>    RemainingTime                            { get; protected set; }
        public ObservableProperty<bool>      RemainingTimeVisible                     { get; protected set; }

        public ObservableProperty<bool>      ModeButtonGroupVisible                   { get; protected set; }
        public ObservableProperty<bool>      IncrementButtonVisible                   { get; protected set; }
        public ObservableProperty<bool>      DecrementButtonVisible                   { get; protected set; }

        public ObservableProperty<bool>      IsManualMode                             { get; protected set; }
        public ObservableProperty<bool>      IsProgramMode                            { get; protected set; }
        public ObservableProperty<bool>      IsEcoMode                                { get; protected set; }
        public ObservableProperty<bool>      IsPowerOptionOn                          { get; protected set; }

        public IMvvmCommand                  ManualMode                               { get; protected set; }
        public IMvvmCommand                  ProgramMode                              { get; protected set; }
        public IMvvmCommand                  EcoMode                                  { get; protected set; }
        public IMvvmCommand                  TurnPowerOn                              { get; protected set; }
        public IMvvmCommand                  TurnPowerOff                             { get; protected set; }
        public IMvvmCommand                  SetTemperature                           { get; protected set; }
        public IMvvmCommand                  Reload                                   { get; protected set; }

        public ObservableProperty<bool>      IsAntilegionellaRunning                  { get; protected set; }
        public ObservableProperty<bool>      ShowSafeTemperature                      { get; protected set; }
        public ObservableProperty<bool>      HideDesiredTemperature                   { get; protected set; }
        public ObservableProperty<bool>      IsMissingPlant                           { get; protected set; }

        #region construct
        /// <summary>
        /// Compute binds a property to the listed dependencies, and Command binds enabling to them,
        /// so none of these values needs to be set by hand.
        /// </summary>
        public MedHomeViewModel()
        {
            // Pulses the temperatures shown on the view whenever the maximum changes.
            MaxDesiredTemperature.Changed += _Handle_MaxDesiredTemperature_Changed;

            this.Compute(x => x.ModeButtonGroupVisible)
                .DependsOn(x => x.IsOn)
                    .Apply(mod => mod.IsOn);

            this.Compute(x => x.IncrementButtonVisible)
                .DependsOn(x => x.IsOn)
                .DependsOn(x => x.IsProgramMode)
                    .Apply(mod => mod.IsOn && !mod.IsProgramMode);

            this.Compute(x => x.DecrementButtonVisible)
                .DependsOn(x => x.IsOn)
                .DependsOn(x => x.IsProgramMode)
                    .Apply(mod => mod.IsOn && !mod.IsProgramMode);

            // In program mode the setpoint comes from the time program, so the knob and the +/-
            // buttons are off.
            this.Compute(x => x.IsKnobEnabled)
                .DependsOn(x => x.IsOn)
                .DependsOn(x => x.IsProgramMode)
                    .Apply(mod => mod.IsOn && !mod.IsProgramMode);

            this.Compute(x => x.HideDesiredTemperature)
                .DependsOn(x => x.IsProgramMode)
                .DependsOn(x => x.HeatRequest)
                    .Apply(mod => mod.IsProgramMode && !mod.HeatRequest);

            // Example: when the heater is on and the desired temperature is at or below the idle
            // temperature, the safe-temperature indication shows.
            this.Compute(x => x.ShowSafeTemperature)
                .DependsOn(x => x.IsOn)
                .DependsOn(x => x.DesiredTemperature)
                    .Apply(mod => mod.IsOn && mod.DesiredTemperature.Value <= MedPlantData.IdleTemperature);

            this.Command(x => x.TurnOn)
                .DependsOn(m => m.IsOn)
                .Enabled(m => !m.IsOn)
                .Execute(_TurnOn);

            this.Command(x => x.TurnOff)
                .DependsOn(m => m.IsOn)
                .Enabled(m => m.IsOn)
                .Execute(_TurnOff);

            // Each mode command is disabled while its mode is already active, so a repeated tap
            // queues nothing.
            this.Command(x => x.ManualMode)
                .DependsOn(m => m.IsOn)
                .DependsOn(m => m.IsManualMode)
                .Enabled(m => m.IsOn && !m.IsManualMode)
                .Execute(_ManualMode);

            this.Command(x => x.ProgramMode)
                .DependsOn(m => m.IsOn)
                .DependsOn(m => m.IsProgramMode)
                .Enabled(m => m.IsOn && !m.IsProgramMode)
                .Execute(_ProgramMode);

            this.Command(x => x.EcoMode)
                .DependsOn(m => m.IsOn)
                .DependsOn(m => m.IsEcoMode)
                .Enabled(m => m.IsOn && !m.IsEcoMode)
                .Execute(_EcoMode);

            this.Command(x => x.TurnPowerOn)
                .DependsOn(m => m.IsOn)
                .DependsOn(m => m.IsPowerOptionOn)
                .Enabled(m => m.IsOn && !m.IsPowerOptionOn)
                .Execute(_TurnPowerOn);

            this.Command(x => x.TurnPowerOff)
                .DependsOn(m => m.IsOn)
                .DependsOn(m => m.IsPowerOptionOn)
                .Enabled(m => m.IsOn && m.IsPowerOptionOn)
                .Execute(_TurnPowerOff);

            this.Command(x => x.SetTemperature)
                .DependsOn(x => x.IsOn)
                .Enabled(m => m.IsOn)
                .Execute(_SetTemperature);

            this.Command(x => x.Reload)
                .AlwaysEnabled()
                .Execute(_Reload);
        }

        /// <summary>
        /// Pushes the current desired temperature back to the view, so a knob or value the user
        /// moved returns to the model's value.
        /// </summary>
        private void _PulseDesiredTemperature()
        {
            DesiredTemperature.Pulse();
        }

        private void _PulseModes()
        {
            IsManualMode.Pulse();
            IsProgramMode.Pulse();
            IsEcoMode.Pulse();
        }

        private void _ShowWarning(string msg)
        {
            UserMessage.Show(msg, UtilsLite.Patterns.Mvvm.UserMessage.eIcon.Warning, UtilsLite.Patterns.Mvvm.UserMessage.eStyle.Ok);
        }

        private void _TurnOn(object[] obj)
        {
            OperationQueue._.Enqueue(new MedTurnOnAsyncOperation(AppState._.TakeSnapshot()));
        }

        /// <summary>
        /// The caller may pass an IConfirmMessage among the arguments. If the user declines, IsOn
        /// is pulsed so the switch on the view goes back to on.
        /// </summary>
        private void _TurnOff(object[] obj)
        {
            var msg = obj.OfType<IConfirmMessage>().FirstOrDefault();

            if (msg != null)
                msg.Show(() => OperationQueue._.Enqueue(new MedTurnOffAsyncOperation(AppState._.TakeSnapshot())),
                         () => IsOn.Pulse());
            else
                OperationQueue._.Enqueue(new MedTurnOffAsyncOperation(AppState._.TakeSnapshot()));
        }

        private void _ManualMode(object[] obj)
        {
            // After the operation, the desired temperature is pulsed so the view shows the model's
            // value again.
            OperationQueue._.Enqueue(new MedSetManualModeAsyncOperation(AppState._.TakeSnapshot()), _PulseDesiredTemperature);
            _ShowWarning(TextProvider._.MsgManualModeActivated);
        }

        private void _ProgramMode(object[] obj)
        {
            OperationQueue._.Enqueue(new MedSetProgramModeAsyncOperation(AppState._.TakeSnapshot()), _PulseDesiredTemperature);
            _ShowWarning(TextProvider._.MsgProgramModeActivated);
        }

        /// <summary>
        /// The warning is shown only inside turnEcoOn, so it appears only when eco is actually
        /// requested. Declining pulses all three mode flags, so the selection on the view returns
        /// to the current mode.
        /// </summary>
        private void _EcoMode(object[] obj)
        {
            Action turnEcoOn = () =>
            {
                OperationQueue._.Enqueue(new MedTurnEcoOnAsyncOperation(AppState._.TakeSnapshot()), _PulseDesiredTemperature);
                _ShowWarning(TextProvider._.MsgEcoModeActivated);
            };

            var msg = obj.OfType<IConfirmMessage>().FirstOrDefault();

            if (msg != null)
                msg.Show(turnEcoOn, _PulseModes);
            else
                turnEcoOn();
        }

        private void _TurnPowerOn(object[] obj)
        {
            OperationQueue._.Enqueue(new MedTurnPowerOptionOnAsyncOperation(AppState._.TakeSnapshot()));
            _ShowWarning(TextProvider._.MsgPowerOptionActivated);
        }

        private void _TurnPowerOff(object[] obj)
        {
            OperationQueue._.Enqueue(new MedTurnPowerOptionOffAsyncOperation(AppState._.TakeSnapshot()));
            _ShowWarning(TextProvider._.MsgPowerOptionDeactivated);
        }

        private void _SetTemperature(object[] obj)
        {
            // The command expects exactly one argument, the new temperature.
            Check.That<PreCondition>().WithId("261210190101").IsTrue(obj.Length == 1);

            // In program mode the change is refused, and the pulse puts the knob back to the
            // unchanged value.
            if (IsProgramMode)
            {
                _ShowWarning(TextProvider._.MsgTemperatureMustBeChangedInTimeProgScreen);
                _PulseDesiredTemperature();
                return;
            }

            var newVal = Convert.ToDecimal(obj.First());
            var coerceValue = false;
            var minVal = MedPlantData.MinSetpointTemperature;

            // Clamp to the range. Example with a maximum of 75: a request of 80 is sent as 75 with
            // a warning. With a minimum of 30, a request of 20 is sent as 30. A value below the
            // minimum that equals the current desired temperature (such as the off value) is sent
            // unchanged and shows no warning.
            if (MaxDesiredTemperature.Value > 0 && newVal > MaxDesiredTemperature.Value)
            {
                coerceValue = true;
                newVal = MaxDesiredTemperature.Value;
                _ShowWarning(TextProvider._.MsgTemperatureCannotBeGreaterThanFormatted.FormatMe(MaxDesiredTemperature.Value));
            }
            else if ((newVal < minVal) && (newVal != DesiredTemperature.Value))
            {
                coerceValue = true;
                newVal = minVal;
                _ShowWarning(TextProvider._.MsgTemperatureCannotBeLessThanFormatted.FormatMe(minVal));
            }

            // The pulse after a clamped value makes the view drop the out-of-range number the user
            // entered and show the value that was sent.
            OperationQueue._.Enqueue(new MedSetRequestedTemperatureAsyncOperation(AppState._.TakeSnapshot(), newVal), () =>
            {
                if (coerceValue)
                    _PulseDesiredTemperature();
            });
        }

        private void _Reload(object[] obj)
        {
            // A reload already waiting in the queue makes a second one useless, so repeated taps
            // do not pile up reloads.
            if (OperationQueue._.AnyPendingOperations(x => x.Id == eOperationId.MedReloadHome))
                return;

            // The always-expired policy makes the reload skip any cached copy.
            OperationQueue._.Enqueue(new MedReloadHomeAsyncOperation(AppState._.TakeSnapshot(), CacheExpirationPolicy.AlwaysExpired));
        }

        private void _Refresh(MedPlantData plantData)
        {
            // A missing plant stops all further updates, both from Refresh and from database
            // events.
            if (IsMissingPlant.Value)
                return;

            try
            {
                // The plant record itself is not kept. A MissingPlantException from this lookup is
                // caught below and marks the plant missing.
                Database._.Plants.Get(AppState._.CurrentGatewayId);

                IsOn.Value = plantData.On;
                IsAntilegionellaRunning.Value = plantData.AntilegionellaRunning;
                HeatRequest.Value = plantData.HeatRequest;
                IsPowerOptionOn.Value = plantData.PowerOptionOn;

                // eco shares its mode value with manual: EcoActive tells them apart
                IsEcoMode.Value = plantData.EcoActive;
                // Program covers every mode other than manual, provided eco is not active.
                IsManualMode.Value = !plantData.EcoActive && plantData.Mode == eMedPlantMode.Manual;
                IsProgramMode.Value = !plantData.EcoActive && plantData.Mode != eMedPlantMode.Manual;

                if (IsOn)
                {
                    // antilegionella cycle takes over DesiredTemperature in RequestedTemperature
                    DesiredTemperature.Value = IsAntilegionellaRunning.Value ? plantData.RequestedTemperature : plantData.ProcessedRequestedTemperature;
                }
                else
                {
                    DesiredTemperature.Value = k_offDesiredTemperature;
                }

                // Without this setting, MaxDesiredTemperature keeps its previous value, which
                // starts at 0 (no maximum).
                var maxSetting = m_settings.FirstOrDefault(x => x.SettingId == ePlantSettingId.MedMaxSetpointTemperature);
                if (maxSetting != null)
                    MaxDesiredTemperature.Value = maxSetting.Value;

                // Never shows water hotter than the maximum. For example, with a maximum of 60 and
                // a reading of 63, the view shows 60.
                WaterTemperature.Value = MaxDesiredTemperature.Value > 0 ? Math.Min(MaxDesiredTemperature.Value, plantData.WaterTemperature) : plantData.WaterTemperature;

                // The remaining time shows only while the heater is on, heating and reporting a
                // defined time; otherwise the text is emptied.
                RemainingTimeVisible.Value = plantData.On && plantData.HeatRequest && plantData.RemainingTime != MedPlantData.UndefinedRemainingTime;
                RemainingTime.Value = RemainingTimeVisible.Value ? RemainingTimeTextProvider._.Working(plantData.RemainingTime) : string.Empty;

                var calc = CalculatorFactory._.Create(AppState._.CurrentGatewayId);
                // With no known maximum there is no shower count for it, so MaxShowers is 0.
                MaxShowers.Value = MaxDesiredTemperature.Value > 0 ? calc.ShowersFromTemperature(MaxDesiredTemperature.Value) : 0;
                ReadyShowers.Value = plantData.AvailableShowers;
                DesiredShowers.Value = calc.ShowersFromTemperature(DesiredTemperature.Value);
            }
            catch (MissingPlantException)
            {
                IsMissingPlant.Value = true;
            }
        }
        #endregion construct

        #region db events
        /// <summary>
        /// Does nothing without a current gateway. It loads the settings before calling _Refresh,
        /// and setting m_settings here is what lets database events start refreshing.
        /// </summary>
        public void Refresh()
        {
            var snapshot = AppState._.TakeSnapshot();

            if (snapshot.CurrentGatewayId.IsNullOrBlank(true))
                return;

            try
            {
                var plantData = Database._.MedPlantData.Get(snapshot.CurrentGatewayId);
                m_settings = Database._.PlantSettings.Where(snapshot.CurrentGatewayId);
                _Refresh(plantData);
            }
            catch (MissingPlantException)
            {
                IsMissingPlant.Value = true;
            }
        }

        public void StartListeningDbEvents()
        {
            // Unsubscribing first keeps a second call from attaching the handlers twice. The
            // Refresh after subscribing loads the state, and later changes arrive through the
            // handler.
            StopListeningDbEvents();
            Database._.EntityAdded += _Handle_Database_EntityAddedOrUpdated;
            Database._.EntityChanged += _Handle_Database_EntityAddedOrUpdated;
            Refresh();
        }

        public void StopListeningDbEvents()
        {
            Database._.EntityAdded -= _Handle_Database_EntityAddedOrUpdated;
            Database._.EntityChanged -= _Handle_Database_EntityAddedOrUpdated;
        }

        private void _Handle_Database_EntityAddedOrUpdated(object sender, EventArgs<IEntity> e)
        {
            // Only the heater record of the current gateway is handled, and only after Refresh has
            // loaded the settings; any other entity is ignored.
            var plantData = e.Value as MedPlantData;

            if (plantData != null && (plantData.GatewayId == AppState._.CurrentGatewayId) && m_settings != null)
                _Refresh(plantData);
        }

        /// <summary>
        /// The shown water temperature is capped by the maximum and the desired temperature is
        /// checked against it, so both are pushed to the view again when the maximum changes.
        /// </summary>
        private void _Handle_MaxDesiredTemperature_Changed(object sender, EventArgs e)
        {
            DesiredTemperature.Pulse();
            WaterTemperature.Pulse();
        }
        #endregion
    }
}
