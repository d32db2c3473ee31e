/*
 * Drives a home screen for a water heating plant: it exposes observable flags, temperatures and
 * shower counts for binding, and commands that turn the plant on or off, switch mode, set a
 * temperature or reload. Refresh reads the current gateway's plant data, settings and function
 * steps from the database and hands them to _Refresh, which turns them into the observable values.
 * After StartListeningDbEvents, each database add or change of plant data for the current gateway
 * runs _Refresh again. Commands never write plant state directly: they enqueue async operations
 * built from an app state snapshot and rely on later database updates to refresh the screen.
 * _Refresh reads m_settings and m_funcSteps, so Refresh must have filled them first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuanoLin.Common.TimeProg;
using QuanoLin.Mobile.Core;
using QuanoLin.Mobile.Core.Operations;
using QuanoLin.Mobile.Core.Services;
using QuanoLin.Mobile.Core.Services.CachePolicies;
using QuanoLin.Mobile.Entities;
using QuanoLin.Mobile.Entities.Repos;
using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Errors;
using UtilsLite.Extensions;
using UtilsLite.MathEx;
using UtilsLite.Patterns;
using UtilsLite.Patterns.Mvvm;

namespace QuanoLin.Mobile.Presentation.SeHome
{
    public class SeHomeViewModel : VwModelWithMessage, IDbEventsObserver
    {
        /// <summary>
        /// Function steps of the current gateway, loaded only when the list is null or empty and
        /// then kept; the Y of the last item sets MaxShowers.
        /// </summary>
        private IList<FuncStepItem>  m_funcSteps;
        /// <summary>
        /// Plant settings, reloaded on every Refresh; _Refresh takes the user and green upper
        /// temperature bounds from here with First, which throws if a setting is absent.
        /// </summary>
        private IList<PlantSetting>  m_settings;

        /// <summary>
        /// Dependencies come from outside through these holders and are read at each use, in the
        /// command handlers as well as in the refresh path.
        /// </summary>
        public readonly Injectable<ISeHomeTextProvider>                TextProvider = new Injectable<ISeHomeTextProvider>();
        public readonly Injectable<ReadOnlyAppState>                   AppState = new Injectable<ReadOnlyAppState>();
        public readonly Injectable<IAsyncOperationQueue>               OperationQueue = new Injectable<IAsyncOperationQueue>();
        public readonly Injectable<IDatabase>                          Database = new Injectable<IDatabase>();
        public readonly Injectable<IWheCalculatorFactory>              WheCalculatorFactory = new Injectable<IWheCalculatorFactory>();

        /// <summary>
        /// Exposes the same factory that _Refresh uses to create a shower calculator for the
        /// current gateway.
        /// </summary>
        public IWheCalculatorFactory CalculatorFactory
        {
            get
            {
                return WheCalculatorFactory._;
            }
        }

        /// <summary>
        /// IsOn feeds nearly every derived flag and every command's enabled state, so setting it in
        /// _Refresh re-evaluates the controls.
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
        public ObservableProperty<decimal>   MaxDesiredTemperature                    { get; protected set; }
        /// <summary>
        /// Upper bound checked by _TrySetGreenTemperature; _Refresh sets it from the green boost
        /// setting whatever the current mode.
        /// </summary>
        public ObservableProperty<decimal>   MaxDesiredGreenTemperature               { get; set; }
        public ObservableProperty<bool>      IsKnobEnabled                            { get; protected set; }

        public ObservableProperty<bool>      ModeButtonGroupVisible                   { get; protected set; }
        public ObservableProperty<bool>      IncrementButtonVisible                   { get; protected set; }
        public ObservableProperty<bool>      DecrementButtonVisible                   { get; protected set; }

        public ObservableProperty<bool>      IsImemoryMode                            { get; protected set; }
        public ObservableProperty<bool>      IsGreenMode                              { get; protected set; }
        public ObservableProperty<bool>      IsProgramMode                            { get; protected set; }
        public ObservableProperty<bool>      IsBoostMode                              { get; protected set; }

        public IMvvmCommand                  ImemoryMode                              { get; protected set; }
        public IMvvmCommand                  GreenMode                                { get; protected set; }
        public IMvvmCommand                  ProgramMode                              { get; protected set; }
        public IMvvmCommand                  BoostMode                                { get; protected set; }
        public IMvvmCommand                  SetTemperature                           { get; protected set; }
        public IMvvmCommand                  Reload                                   { get; protected set; }

        public ObservableProperty<bool>      IsAntilegionellaRunning                  { get; protected set; }
        public ObservableProperty<bool>      HideDesiredTemperature                   { get; protected set; }
        public ObservableProperty<bool>      IsMissingPlant                           { get; protected set; }

        #region construct
        /// <summary>
        /// Each entry pairs a property with a setter so the base class can assign the instance; the
        /// constructor body dereferences MaxDesiredTemperature and registers computations on these
        /// properties, so they must already be assigned when it runs. UserMessage is declared in
        /// the base but registered here as well.
        /// </summary>
        protected override void _DoInitObservables()
        {
            base._DoInitObservables();
            _AddObservable(this, x => x.IsMissingPlant, (self, val) => self.IsMissingPlant = val);
            _AddObservable(this, x => x.UserMessage, (self, val) => self.UserMessage = val);
            _AddObservable(this, x => x.IsOn, (self, val) => self.IsOn = val);
            _AddObservable(this, x => x.MaxShowers, (self, val) => self.MaxShowers = val);
            _AddObservable(this, x => x.DesiredShowers, (self, val) => self.DesiredShowers = val);
            _AddObservable(this, x => x.ReadyShowers, (self, val) => self.ReadyShowers = val);
            _AddObservable(this, x => x.HeatRequest, (self, val) => self.HeatRequest = val);
            _AddObservable(this, x => x.WaterTemperature, (self, val) => self.WaterTemperature = val);
            _AddObservable(this, x => x.DesiredTemperature, (self, val) => self.DesiredTemperature = val);
            _AddObservable(this, x => x.MaxDesiredTemperature, (self, val) => self.MaxDesiredTemperature = val);
            _AddObservable(this, x => x.MaxDesiredGreenTemperature, (self, val) => self.MaxDesiredGreenTemperature = val);
            _AddObservable(this, x => x.IsKnobEnabled, (self, val) => self.IsKnobEnabled = val);
            _AddObservable(this, x => x.ModeButtonGroupVisible, (self, val) => self.ModeButtonGroupVisible = val);
            _AddObservable(this, x => x.IncrementButtonVisible, (self, val) => self.IncrementButtonVisible = val);
            _AddObservable(this, x => x.DecrementButtonVisible, (self, val) => self.DecrementButtonVisible = val);
            _AddObservable(this, x => x.IsImemoryMode, (self, val) => self.IsImemoryMode = val);
            _AddObservable(this, x => x.IsGreenMode, (self, val) => self.IsGreenMode = val);
            _AddObservable(this, x => x.IsProgramMode, (self, val) => self.IsProgramMode = val);
            _AddObservable(this, x => x.IsBoostMode, (self, val) => self.IsBoostMode = val);
            _AddObservable(this, x => x.IsAntilegionellaRunning, (self, val) => self.IsAntilegionellaRunning = val);
            _AddObservable(this, x => x.HideDesiredTemperature, (self, val) => self.HideDesiredTemperature = val);

            _AddCommand(this, x => x.ImemoryMode, (self, val) => self.ImemoryMode = val);
            _AddCommand(this, x => x.GreenMode, (self, val) => self.GreenMode = val);
            _AddCommand(this, x => x.TurnOn, (self, val) => self.TurnOn = val);
            _AddCommand(this, x => x.TurnOff, (self, val) => self.TurnOff = val);
            _AddCommand(this, x => x.ProgramMode, (self, val) => self.ProgramMode = val);
            _AddCommand(this, x => x.BoostMode, (self, val) => self.BoostMode = val);
            _AddCommand(this, x => x.SetTemperature, (self, val) => self.SetTemperature = val);
            _AddCommand(this, x => x.Reload, (self, val) => self.Reload = val);
        }

        /// <summary>
        /// Wires derived values and command predicates: the mode buttons follow IsOn, and the
        /// increment and decrement buttons and the knob need the plant on and not in program mode.
        /// Commands listing DependsOn re-check their enabled state when those properties change.
        /// </summary>
        public SeHomeViewModel()
        {
            MaxDesiredTemperature.Changed += _Handle_MaxDesiredTemperature_Changed;

            this.Compute (x => x.ModeButtonGroupVisible)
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

            this.Compute(x => x.IsKnobEnabled)
                .DependsOn(x => x.IsOn)
                .DependsOn(x => x.IsProgramMode)
                    .Apply(mod => mod.IsOn && !mod.IsProgramMode);

            // In program mode with no heat request the desired temperature is hidden; a heat
            // request or any other mode shows it.
            this.Compute(x => x.HideDesiredTemperature)
                .DependsOn(x => x.IsProgramMode)
                .DependsOn(x => x.HeatRequest)
                .Apply(mod => mod.IsProgramMode && !mod.HeatRequest);

            this.Command(x => x.TurnOn)
                    .Enabled(_TurnOnEnabled)
                    .Execute(_TurnOn);

            this.Command(x => x.TurnOff)
                    .Enabled(_TurnOffEnabled)
                    .Execute(_TurnOff);

            this.Command(x => x.GreenMode)
                .DependsOn(m => m.IsOn)
                .DependsOn(m => m.IsGreenMode)
                .Enabled(_GreenModeEnabled)
                .Execute(_GreenMode);

            this.Command(x => x.ImemoryMode)
                .DependsOn(m => m.IsOn)
                .DependsOn(m => m.IsImemoryMode)
                .Enabled(_ImemoryModeEnabled)
                .Execute(_ImemoryMode);

            this.Command(x => x.ProgramMode)
                .DependsOn(m => m.IsOn)
                .DependsOn(m => m.IsProgramMode)
                .Enabled(_ProgramModeEnabled)
                .Execute(_ProgramMode);

            this.Command(x => x.BoostMode)
                .DependsOn(m => m.IsOn)
                .DependsOn(m => m.IsBoostMode)
                .Enabled(_BoostModeEnabled)
                .Execute(_BoostMode);

            this.Command(x => x.SetTemperature)
                .DependsOn(x => x.IsOn)
                .Enabled(_SetTemperatureEnabled)
                .Execute(_SetTemperature);

            // Reload lists IsOn as a dependency but stays enabled, so a reload can be started
            // while the plant is off.
            this.Command(x => x.Reload)
                .DependsOn(x => x.IsOn)
                .AlwaysEnabled()
                .Execute(_Reload);
        }


        /// <summary>
        /// Called without a value change where the view may show something other than the stored
        /// value, such as after a coerced temperature or a mode change.
        /// </summary>
        private void _PulseDesiredTemperature()
        {
            DesiredTemperature.Pulse();
        }

        /// <summary>
        /// Conditional form used as a queue callback so the pulse happens only when the requested
        /// temperature was coerced.
        /// </summary>
        private void _PulseDesiredTemperature(bool condition)
        {
            if (condition)
                _PulseDesiredTemperature();
        }

        /// <summary>
        /// Enabled only while the plant is on; _TurnOnEnabled is its exact opposite, so at most one
        /// of the two commands is enabled at a time.
        /// </summary>
        private bool _TurnOffEnabled(SeHomeViewModel arg)
        {
            return IsOn;
        }

        private bool _TurnOnEnabled(SeHomeViewModel arg)
        {
            return !IsOn;
        }

        /// <summary>
        /// Requires an IConfirmMessage among the arguments; First throws if there is none. The
        /// first callback enqueues the turn-off, and the second pulses IsOn so the switch shows the
        /// stored state again.
        /// </summary>
        private void _TurnOff(object[] obj)
        {
            var msg = obj.OfType<IConfirmMessage>().First();

            msg.Show(() =>  OperationQueue._.Enqueue(new SeTurnOffAsyncOperation(AppState._.TakeSnapshot())),
                     () => IsOn.Pulse());
        }

        /// <summary>
        /// Turning on needs no confirmation and is enqueued straight away.
        /// </summary>
        private void _TurnOn(object[] obj)
        {
            OperationQueue._.Enqueue(new SeTurnOnAsyncOperation(AppState._.TakeSnapshot()));
        }

        /// <summary>
        /// The pulse goes to the queue as a callback, but the user message is shown at once, before
        /// the operation has run.
        /// </summary>
        private void _GreenMode(object[] obj)
        {
            OperationQueue._.Enqueue(new SeSetGreenModeAsyncOperation(AppState._.TakeSnapshot()), this._PulseDesiredTemperature);
            UserMessage.Show(TextProvider._.MsgGreenModeActivated, UtilsLite.Patterns.Mvvm.UserMessage.eIcon.Warning, UtilsLite.Patterns.Mvvm.UserMessage.eStyle.Ok);
        }

        /// <summary>
        /// One snapshot serves both the setting lookup and the operation, so both refer to the same
        /// gateway. When the CirculateForcedUntilSetpoint setting is true, permanent boost is
        /// requested; otherwise temporary boost.
        /// </summary>
        private void _BoostMode(object[] obj)
        {
            var snapshot = AppState._.TakeSnapshot();

            if (Database._.PlantSettings.Get(snapshot.CurrentGatewayId,ePlantSettingId.CirculateForcedUntilSetpoint).ValueAs<bool>())
            {
                OperationQueue._.Enqueue(new SeSetBoostPermanentModeAsyncOperation(snapshot), this._PulseDesiredTemperature);
                UserMessage.Show(TextProvider._.MsgPermanentBoostModeActivated, UtilsLite.Patterns.Mvvm.UserMessage.eIcon.Warning, UtilsLite.Patterns.Mvvm.UserMessage.eStyle.Ok);
            }
            else
            {
                OperationQueue._.Enqueue(new SeSetBoostTemporaryModeAsyncOperation(snapshot), this._PulseDesiredTemperature);
                UserMessage.Show(TextProvider._.MsgTemporaryBoostModeActivated, UtilsLite.Patterns.Mvvm.UserMessage.eIcon.Warning, UtilsLite.Patterns.Mvvm.UserMessage.eStyle.Ok);
            }
        }

        /// <summary>
        /// Same pattern as green mode: enqueue with a desired temperature pulse and show the
        /// activation message right away.
        /// </summary>
        private void _ProgramMode(object[] obj)
        {
            OperationQueue._.Enqueue(new SeSetProgramModeAsyncOperation(AppState._.TakeSnapshot()), this._PulseDesiredTemperature);
            UserMessage.Show(TextProvider._.MsgProgramModeActivated, UtilsLite.Patterns.Mvvm.UserMessage.eIcon.Warning, UtilsLite.Patterns.Mvvm.UserMessage.eStyle.Ok);
        }

        /// <summary>
        /// Confirmation is optional here. With a confirm message, cancelling pulses the other three
        /// mode flags so their toggles show the stored mode again; without one the mode is set at
        /// once. Both paths enqueue the same operation and show the same message.
        /// </summary>
        private void _ImemoryMode(object[] obj)
        {
            var msg = obj.OfType<IConfirmMessage>().FirstOrDefault();

            if (msg != null)
                msg.Show(() => {
                                    OperationQueue._.Enqueue(new SeSetImemoryModeAsyncOperation(AppState._.TakeSnapshot()));
                                    UserMessage.Show(TextProvider._.MsgImemoryModeActivated, UtilsLite.Patterns.Mvvm.UserMessage.eIcon.Warning, UtilsLite.Patterns.Mvvm.UserMessage.eStyle.Ok);
                                },
                          () => {
                                    IsProgramMode.Pulse();
                                    IsBoostMode.Pulse();
                                    IsGreenMode.Pulse();
                                });
            else
            {
                OperationQueue._.Enqueue(new SeSetImemoryModeAsyncOperation(AppState._.TakeSnapshot()));
                UserMessage.Show(TextProvider._.MsgImemoryModeActivated, UtilsLite.Patterns.Mvvm.UserMessage.eIcon.Warning, UtilsLite.Patterns.Mvvm.UserMessage.eStyle.Ok);
            }
        }

        /// <summary>
        /// Each mode command is enabled only while the plant is on and not already in that mode;
        /// for example, IsOn true and IsBoostMode true disables BoostMode.
        /// </summary>
        private static bool _BoostModeEnabled(SeHomeViewModel arg)
        {
            return arg.IsOn && !arg.IsBoostMode;
        }

        private static bool _ProgramModeEnabled(SeHomeViewModel arg)
        {
            return arg.IsOn && !arg.IsProgramMode;
        }

        private static bool _ImemoryModeEnabled(SeHomeViewModel arg)
        {
            return arg.IsOn && !arg.IsImemoryMode;
        }

        private static bool _GreenModeEnabled(SeHomeViewModel arg)
        {
            return arg.IsOn && !arg.IsGreenMode;
        }

        /// <summary>
        /// Once IsMissingPlant is true this returns at once; the code here only ever sets it to
        /// true.
        /// </summary>
        private void _Refresh(SePlantData plantData)
        {
            if (IsMissingPlant.Value)
                return;

            // A MissingPlantException from any call in this block marks the plant missing instead
            // of propagating.
            try
            {
                var gw = Database._.Plants.Get(AppState._.CurrentGatewayId);

                IsOn.Value = plantData.On;
                IsAntilegionellaRunning.Value = plantData.AntilegionellaRunning;
                HeatRequest.Value = plantData.HeatRequest;

                // The four mode flags come from one Mode value, so at most one is true. Timeprog,
                // Summer, Winter and ExternalTemperature all count as program mode, and both boost
                // kinds count as boost; any other mode leaves all four false.
                IsGreenMode.Value = plantData.Mode == eSePlantMode.Green;
                IsImemoryMode.Value = plantData.Mode == eSePlantMode.Imemory;
                IsProgramMode.Value = plantData.Mode == eSePlantMode.Timeprog || plantData.Mode == eSePlantMode.Summer ||
                                      plantData.Mode == eSePlantMode.Winter || plantData.Mode == eSePlantMode.ExternalTemperature;
                IsBoostMode.Value = plantData.Mode == eSePlantMode.BoostTemporary || plantData.Mode == eSePlantMode.BoostPermanent;

                // While the plant is on, the requested temperature is shown during an
                // antilegionella cycle in green mode, and the processed requested temperature
                // otherwise. While it is off the shown value is fixed at 5.
                if (IsOn)
                {
                    // antilegionella cycle takes over DesiredTemperature in RequestedTemperature
                    if (IsAntilegionellaRunning.Value && IsGreenMode.Value)
                    {
                        DesiredTemperature.Value = plantData.RequestedTemperature;
                    }
                    else
                    {
                        DesiredTemperature.Value = plantData.ProcessedRequestedTemperature;
                    }
                }
                else
                {
                    DesiredTemperature.Value = 5m;
                }
                // In green mode the upper bound is the green boost maximum, otherwise the user
                // maximum. Assigning MaxDesiredTemperature can raise Changed, which pulses the
                // desired and water temperatures.
                var maxNormalTemperature = m_settings.First(x => x.SettingId == ePlantSettingId.MaxBoundForUsers).Value;
                var maxGreenTemperature = m_settings.First(x => x.SettingId == ePlantSettingId.MaxTemperatureDuringGreenBoost).Value;

                MaxDesiredGreenTemperature.Value = maxGreenTemperature;
                MaxDesiredTemperature.Value = IsGreenMode ? maxGreenTemperature : maxNormalTemperature;

                // The shown water temperature is clipped to the current bound: with a green
                // maximum of 50 and a measured 55 in green mode, 50 is shown.
                WaterTemperature.Value = Math.Min(MaxDesiredTemperature.Value, plantData.WaterTemperature);

                // Last throws on an empty step list; the cast drops any fraction of Y. Desired
                // showers are computed from the desired temperature with a calculator created for
                // the current gateway on every refresh.
                MaxShowers.Value = (int)m_funcSteps.Last().Y;
                var calc = WheCalculatorFactory._.Create(AppState._.CurrentGatewayId);
                ReadyShowers.Value = plantData.AvailableShowers;
                DesiredShowers.Value = calc.ShowersFromTemperature(DesiredTemperature.Value);
            }
            catch (MissingPlantException)
            {
                IsMissingPlant.Value = true;
            }
        }

        /// <summary>
        /// Expects exactly one argument, converted to decimal. Program mode rejects the change and
        /// pulses the desired temperature so the knob shows the stored value. Otherwise the value
        /// is sent through the setter for the active mode; with no mode flag set, nothing is sent.
        /// </summary>
        private void _SetTemperature(object[] obj)
        {
            Check.That<PreCondition>().WithId("170619151346").IsTrue(obj.Length == 1);

            if (IsProgramMode)
            {
                UserMessage.Show(TextProvider._.MsgTemperatureMustBeChangedInTimeProgScreen, UtilsLite.Patterns.Mvvm.UserMessage.eIcon.Warning, UtilsLite.Patterns.Mvvm.UserMessage.eStyle.Ok);
                _PulseDesiredTemperature();
            }
            else
            {
                var newVal = Convert.ToDecimal(obj.First());

                if (IsBoostMode)
                {
                    _TrySetBoostTemperature(newVal);
                }

                if (IsGreenMode)
                {
                    _TrySetGreenTemperature(newVal);
                }

                if (IsImemoryMode)
                {
                    _TrySetImemoryTemperature(newVal);
                }
            }
        }

        /// <summary>
        /// Bounded above by MaxDesiredGreenTemperature and below by 40, and the request is always
        /// enqueued. With a bound of 55, a request of 60 sends 55. With a current desired
        /// temperature of 45, a request of 35 sends 40, and so does 40 itself, with a message in
        /// both cases. The lower bound is skipped when the value equals the current desired
        /// temperature.
        /// </summary>
        private void _TrySetGreenTemperature(decimal newVal)
        {
            var coerceValue = false;

            var minVal = 40m;

            if (newVal > MaxDesiredGreenTemperature.Value)
            {
                coerceValue = true;
                newVal = MaxDesiredGreenTemperature.Value;
                var msg = TextProvider._.MsgTemperatureCannotBeGreaterThanFormatted.FormatMe(MaxDesiredGreenTemperature.Value);
                UserMessage.Show(msg, UtilsLite.Patterns.Mvvm.UserMessage.eIcon.Warning, UtilsLite.Patterns.Mvvm.UserMessage.eStyle.Ok);
            }
            else if ((newVal <= minVal) && (newVal != DesiredTemperature.Value))
            {
                coerceValue = true;
                var msg = TextProvider._.MsgTemperatureCannotBeLessThanFormatted.FormatMe(minVal);
                newVal = minVal;
                UserMessage.Show(msg, UtilsLite.Patterns.Mvvm.UserMessage.eIcon.Warning, UtilsLite.Patterns.Mvvm.UserMessage.eStyle.Ok);
            }

            // The pulse runs from the queue callback and only when the value was coerced, so the
            // knob moves to the value actually sent.
            OperationQueue._.Enqueue(new SeSetRequestedTemperatureAsyncOperation(AppState._.TakeSnapshot(), newVal), () => { _PulseDesiredTemperature(coerceValue); });
        }

        /// <summary>
        /// Only the lower bound of 40 applies; there is no upper bound in this mode. Apart from
        /// that it coerces and pulses like the green setter.
        /// </summary>
        private void _TrySetImemoryTemperature(decimal newVal)
        {
            bool coerceValue = false;
            var minVal = 40m;

            if ((newVal <= minVal) && (newVal != DesiredTemperature.Value))
            {
                coerceValue = true;
                newVal = minVal;
                var msg = TextProvider._.MsgTemperatureCannotBeLessThanFormatted.FormatMe(minVal);
                UserMessage.Show(msg, UtilsLite.Patterns.Mvvm.UserMessage.eIcon.Warning, UtilsLite.Patterns.Mvvm.UserMessage.eStyle.Ok);
            }
            OperationQueue._.Enqueue(new SeSetRequestedTemperatureAsyncOperation(AppState._.TakeSnapshot(), newVal), () => { _PulseDesiredTemperature(coerceValue); });
        }

        /// <summary>
        /// Same lower bound rule as the other setters, but it enqueues the boost-specific requested
        /// temperature operation.
        /// </summary>
        private void _TrySetBoostTemperature(decimal newVal)
        {
            bool coerceValue = false;
            var minVal = 40m;

            if ((newVal <= minVal) && (newVal != DesiredTemperature.Value))
            {
                coerceValue = true;
                newVal = minVal;
                var msg = TextProvider._.MsgTemperatureCannotBeLessThanFormatted.FormatMe(minVal);
                UserMessage.Show(msg, UtilsLite.Patterns.Mvvm.UserMessage.eIcon.Warning, UtilsLite.Patterns.Mvvm.UserMessage.eStyle.Ok);
            }

            OperationQueue._.Enqueue(new SeSetRequestedBoostTemperatureAsyncOperation(AppState._.TakeSnapshot(), newVal), () => { _PulseDesiredTemperature(coerceValue); });
        }

        /// <summary>
        /// Enabled whenever the plant is on, whatever the mode; program mode is rejected inside
        /// _SetTemperature with a message.
        /// </summary>
        private static bool _SetTemperatureEnabled(SeHomeViewModel arg)
        {
            return arg.IsOn;
        }

        /// <summary>
        /// While a reload operation is still pending in the queue, another press does nothing, so
        /// reloads do not pile up.
        /// </summary>
        private void _Reload(object[] obj)
        {
            if (OperationQueue._.AnyPendingOperations(x => x.Id == eOperationId.SeReload))
                return;

            OperationQueue._.Enqueue(new SeReloadHomeAsyncOperation(AppState._.TakeSnapshot(), CacheExpirationPolicy.AlwaysExpired));
        }

        /// <summary>
        /// Lets the max temperature handler pulse both temperatures through the same call.
        /// </summary>
        private static void _Pulse(IPulsable pulsable)
        {
            pulsable.Pulse();
        }
        #endregion construct
        #region db events
        /// <summary>
        /// Does nothing without a current gateway. Function steps are fetched only when none are
        /// held, while settings and plant data are fetched on every call, before _Refresh reads
        /// them.
        /// </summary>
        public void Refresh()
        {
            var snapshot = AppState._.TakeSnapshot();

            if (snapshot.CurrentGatewayId.IsNullOrBlank(true))
                return;

            if (m_funcSteps.IsNullOrEmpty())
                m_funcSteps = Database._.FuncStepItems.Where(snapshot.CurrentGatewayId);

            var plantData = Database._.SePlantData.Get(snapshot.CurrentGatewayId);
            m_settings = Database._.PlantSettings.Where(snapshot.CurrentGatewayId);
            this._Refresh(plantData);
        }

        /// <summary>
        /// Unsubscribing first keeps repeated calls from attaching the handler twice. The final
        /// Refresh fills the screen straight away instead of waiting for the next database event.
        /// </summary>
        public void StartListeningDbEvents()
        {
            StopListeningDbEvents();
            Database._.EntityAdded  += _Handle_Database_EntityAddedOrUpdated;
            Database._.EntityChanged += _Handle_Database_EntityAddedOrUpdated;
            Refresh();
        }

        /// <summary>
        /// Removing handlers that were never added has no effect, so this also runs before the
        /// first subscription.
        /// </summary>
        public void StopListeningDbEvents()
        {
            Database._.EntityAdded -= _Handle_Database_EntityAddedOrUpdated;
            Database._.EntityChanged -= _Handle_Database_EntityAddedOrUpdated;
        }

        /// <summary>
        /// Only SePlantData for the current gateway triggers a refresh; other entities, including
        /// settings changes, are ignored, and settings are reloaded only by Refresh.
        /// </summary>
        private void _Handle_Database_EntityAddedOrUpdated(object sender, EventArgs<IEntity> e)
        {
            var plantData = e.Value as SePlantData;

            if (plantData != null && (plantData.GatewayId == AppState._.CurrentGatewayId))
                this._Refresh(plantData);
        }

        /// <summary>
        /// The bound changes when green mode starts or ends, so both temperature displays are
        /// pulsed to follow the new range.
        /// </summary>
        private void _Handle_MaxDesiredTemperature_Changed(object sender, EventArgs e)
        {
            _Pulse(DesiredTemperature);
            _Pulse(WaterTemperature);
        }
        #endregion
    }
}
