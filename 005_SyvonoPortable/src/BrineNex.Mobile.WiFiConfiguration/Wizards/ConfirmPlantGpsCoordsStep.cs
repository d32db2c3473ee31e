using UtilsLite.Patterns.Mvvm;

namespace BrineNex.Mobile.WiFiConfiguration.Wizards
{
    /// <summary>
    /// Asks the user whether to put the plant on the map (for the weather and the geofence):
    /// yes goes to the map, no registers the gateway without coordinates.
    /// </summary>
    public class ConfirmPlantGpsCoordsStep : WiFiConfigStep<ConfirmPlantGpsCoordsStep.StepModel>
    {
        public class StepModel : WiFiConfigStepModel
        {
            /// <summary>Puts the plant on the map.</summary>
            public IMvvmCommand EnterGpsCoords { get; private set; }

            /// <summary>Registers the gateway without coordinates.</summary>
            public IMvvmCommand Next { get; private set; }
        }

        /// <summary>
        /// plantData goes on unchanged to either next step. Next passes null coordinates, so the
        /// gateway is registered without a position.
        /// </summary>
        public ConfirmPlantGpsCoordsStep(WiFiConfigWizard wizard, EnterPlantDataStep.StepModel plantData)
            : base(wizard)
        {
            Model.Command(x => x.EnterGpsCoords)
                .AlwaysEnabled()
                .Execute(_ => Wizard.MoveTo(new EnterPlantGpsCoordsStep(Wizard, plantData)));
            Model.Command(x => x.Next)
                .AlwaysEnabled()
                .Execute(_ => Wizard.MoveTo(new GatewayRegistrationStep(Wizard, plantData, null)));
        }
    }
}
