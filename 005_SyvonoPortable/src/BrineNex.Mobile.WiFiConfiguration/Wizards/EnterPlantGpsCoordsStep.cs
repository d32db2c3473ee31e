/*
 * The constructor only wires Next, which stays disabled until both coordinates have values and
 * then moves to a GatewayRegistrationStep built from the earlier plant data and this step's own
 * model.
 */
using UtilsLite.Patterns.Mvvm;

namespace BrineNex.Mobile.WiFiConfiguration.Wizards
{
    /// <summary>
    /// The user puts the plant on the map; the map sets the coordinates and the address it finds there
    /// into the model. Next registers the gateway.
    /// </summary>
    public class EnterPlantGpsCoordsStep : WiFiConfigStep<EnterPlantGpsCoordsStep.StepModel>
    {
        public class StepModel : WiFiConfigStepModel
        {
            /// <summary>
            /// Nullable, so "no point chosen yet" stays distinct from a real 0,0 position; either
            /// one being null keeps Next disabled.
            /// </summary>
            public ObservableProperty<double?> Latitude { get; private set; }
            public ObservableProperty<double?> Longitude { get; private set; }
            public ObservableProperty<string> Country { get; private set; }
            public ObservableProperty<string> Admin1 { get; private set; }
            public ObservableProperty<string> Admin2 { get; private set; }
            public ObservableProperty<string> City { get; private set; }
            /// <summary>
            /// Of the address fields here, only PostalCode is read by
            /// GatewayRegistrationStep._Request, together with Latitude and Longitude.
            /// </summary>
            public ObservableProperty<string> PostalCode { get; private set; }
            public ObservableProperty<string> Street { get; private set; }

            public IMvvmCommand Next { get; private set; }
        }

        public EnterPlantGpsCoordsStep(WiFiConfigWizard wizard, EnterPlantDataStep.StepModel plantData)
            : base(wizard)
        {
            // DependsOn on both properties makes the enabled state re-evaluate whenever either
            // coordinate changes; the model itself, not a copy of its values, is handed to the
            // registration step.
            Model.Command(x => x.Next)
                .DependsOn(x => x.Latitude)
                .DependsOn(x => x.Longitude)
                .Enabled(x => x.Latitude.Value.HasValue && x.Longitude.Value.HasValue)
                .Execute(_ => Wizard.MoveTo(new GatewayRegistrationStep(Wizard, plantData, Model)));
        }
    }
}
