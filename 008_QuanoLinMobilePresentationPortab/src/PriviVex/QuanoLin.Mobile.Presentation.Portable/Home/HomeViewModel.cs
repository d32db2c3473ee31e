/*
 * Shows the state of the current plant on the home screen. Refresh reads the plant's stored data
 * from the database and copies it into read-only properties. It then picks a remaining-time
 * message and enables each of the nine registered commands from the current on/off, mode and eco
 * state. A missing plant latches IsMissingPlant, so later refreshes do nothing.
 */
using System;
using QuanoLin.Mobile.Core;
using QuanoLin.Mobile.Core.Configuration;
using QuanoLin.Mobile.Core.Operations;
using QuanoLin.Mobile.Entities;
using QuanoLin.Mobile.Entities.Repos;
using QuanoLin.Mobile.Presentation.Infrastructure;
using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Extensions;
using UtilsLite.Patterns;

namespace QuanoLin.Mobile.Presentation.Home
{
    public class HomeViewModel : ViewModelBase<eHomeCmdId>, IHomeViewModel
    {
        #region Construction

        /// <summary>
        /// Refresh and _IsNight read all four dependencies through these fields, so each must be
        /// supplied before Refresh is called.
        /// </summary>
        public readonly Injectable<IAppSettings> AppSettings = new Injectable<IAppSettings>();
        public readonly Injectable<IDatabase> Database = new Injectable<IDatabase>();
        public readonly Injectable<IRemainingTimeTextProvider> RemainingTimeTextProvider = new Injectable<IRemainingTimeTextProvider>();
        public readonly Injectable<IClock> Clock = new Injectable<IClock>();

        /// <summary>
        /// Each factory forwards its args to a new operation of the matching type. Refresh looks up
        /// every one of these nine ids in Commands, so the two lists need to stay in step. Until
        /// the first successful Refresh, each Enabled stays at its default of false.
        /// </summary>
        public HomeViewModel()
        {
            Commands.Register(new HomeCommand(eHomeCmdId.TurnOn, args => new TurnOnAsyncOperation(args)));
            Commands.Register(new HomeCommand(eHomeCmdId.TurnOff, args => new TurnOffAsyncOperation(args)));
            Commands.Register(new HomeCommand(eHomeCmdId.Reload, args => new ReloadHomeAsyncOperation(args)));
            Commands.Register(new HomeCommand(eHomeCmdId.SetProgMode, args => new SetProgModeAsyncOperation(args)));
            Commands.Register(new HomeCommand(eHomeCmdId.SetManualMode, args => new SetManualModeAsyncOperation(args)));
            Commands.Register(new HomeCommand(eHomeCmdId.SetNightMode, args => new SetNightModeAsyncOperation(args)));
            Commands.Register(new HomeCommand(eHomeCmdId.TurnEcoOn, args => new TurnEcoOnAsyncOperation(args)));
            Commands.Register(new HomeCommand(eHomeCmdId.TurnEcoOff, args => new TurnEcoOffAsyncOperation(args)));
            Commands.Register(new HomeCommand(eHomeCmdId.SetRequestedShowers, args => new SetRequestedShowersAsyncOperation(args)));
        }

        #endregion

        #region Internal

        /// <summary>
        /// Looks the plant up again rather than reusing the one from Refresh, then asks the
        /// settings whether it counts as night for that plant by the injected clock.
        /// </summary>
        private Boolean _IsNight()
        {
            var plant = Database._.Plants.Get(AppState._.CurrentGatewayId);
            return AppSettings._.IsNight(Clock._, plant);
        }

        #endregion

        #region ViewModelBase<eHomeCmdId>

        /// <summary>
        /// Returns without changing any property when there is no current gateway or the plant was
        /// already found missing.
        /// </summary>
        public override void Refresh()
        {
            var currentGatewayId = AppState._.CurrentGatewayId;

            if (currentGatewayId.IsNullOrBlank())
            {
                return;
            }
            else if (IsMissingPlant)
            {
                return;
            }

            try
            {
                var plant = Database._.Plants.Get(AppState._.CurrentGatewayId);
                var plantData = Database._.PlantData.Get(currentGatewayId);

                On = plantData.On;
                PlantMode = plantData.Mode;
                EcoActive = plantData.EcoActive;
                // These four button flags simply mirror On, whatever the mode.
                EcoButtonEnabled = On;
                ProgButtonEnabled = On;
                ManualButtonEnabled = On;
                NightButtonEnabled = On;
                RequestedShowers = plantData.ProcessedRequestedShowers;
                AvailableShowers = plantData.AvailableShowers;
                WaterTemperature = plantData.WaterTemperature;
                // Any state other than Idle counts as heating.
                Heating = plantData.State != eVelisPlantState.Idle;
                // Branch order matters: an off plant always gets the off message, even if its
                // state is not Idle. Example: On true, mode Night, not night by the clock and 0
                // available showers gives the night message. The same case with 2 available
                // showers and a non-Idle state falls through to Working with the remaining time.
                if (On == false)
                {
                    RemainingTimeText = RemainingTimeTextProvider._.OffWithReadyShowers(AvailableShowers);
                }
                else if ((plantData.Mode == eVelisPlantMode.Night) && (_IsNight() == false) && (AvailableShowers == 0))
                {
                    RemainingTimeText = RemainingTimeTextProvider._.NightWithoutReadyShowers();
                }
                else if (Heating)
                {
                    RemainingTimeText = RemainingTimeTextProvider._.Working(plantData.RemainingTime);
                }
                else
                {
                    RemainingTimeText = RemainingTimeTextProvider._.IdleWithReadyShowers(AvailableShowers);
                }
                // Visibility depends only on whether a remaining time is defined, not on which
                // message was chosen above. After this, each command is enabled only when it would
                // change something: TurnOn only when off, SetManualMode only outside Manual,
                // SetRequestedShowers only when on and not in a weekly or daily program, and
                // Reload always.
                RemainingTimeVisible = plantData.RemainingTime != PlantData.UndefinedRemainingTime;

                ((IEnablable)Commands[eHomeCmdId.TurnOn]).Enabled = plantData.On == false;
                ((IEnablable)Commands[eHomeCmdId.TurnOff]).Enabled = plantData.On;
                ((IEnablable)Commands[eHomeCmdId.SetProgMode]).Enabled = VelisPlantModeHelper.IsWeeklyOrDailyProg(plantData.Mode) == false;
                ((IEnablable)Commands[eHomeCmdId.SetManualMode]).Enabled = plantData.Mode != eVelisPlantMode.Manual;
                ((IEnablable)Commands[eHomeCmdId.SetNightMode]).Enabled = plantData.Mode != eVelisPlantMode.Night;
                ((IEnablable)Commands[eHomeCmdId.TurnEcoOn]).Enabled = plantData.EcoActive == false;
                ((IEnablable)Commands[eHomeCmdId.TurnEcoOff]).Enabled = plantData.EcoActive;
                ((IEnablable)Commands[eHomeCmdId.SetRequestedShowers]).Enabled = On && VelisPlantModeHelper.IsWeeklyOrDailyProg(PlantMode) == false;
                ((IEnablable)Commands[eHomeCmdId.Reload]).Enabled = true;
            }
            catch (MissingPlantException)
            {
                // Nothing in this class clears the flag, so each later Refresh returns early and
                // the properties keep their earlier values.
                IsMissingPlant = true;
            }
        }

        #endregion

        #region IHomeViewModel

        public Boolean On
        {
            get;
            private set;
        }

        public eVelisPlantMode PlantMode
        {
            get;
            private set;
        }

        public Boolean EcoActive
        {
            get;
            private set;
        }

        public Boolean EcoButtonEnabled
        {
            get;
            private set;
        }

        public Boolean ProgButtonEnabled
        {
            get;
            private set;
        }

        public Boolean ManualButtonEnabled
        {
            get;
            private set;
        }

        public Boolean NightButtonEnabled
        {
            get;
            private set;
        }

        public Int32 RequestedShowers
        {
            get;
            private set;
        }

        public Int32 AvailableShowers
        {
            get;
            private set;
        }

        public Boolean Heating
        {
            get;
            private set;
        }

        public Decimal WaterTemperature
        {
            get;
            private set;
        }

        public String RemainingTimeText
        {
            get;
            private set;
        }

        public Boolean RemainingTimeVisible
        {
            get;
            private set;
        }

        /// <summary>
        /// Unlike the other properties, derived classes can set this one too.
        /// </summary>
        public Boolean IsMissingPlant
        {
            get;
            protected set;
        }

        #endregion
    }
}
