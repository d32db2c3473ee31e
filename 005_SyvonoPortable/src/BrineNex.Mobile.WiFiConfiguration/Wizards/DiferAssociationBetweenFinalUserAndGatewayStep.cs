using UtilsLite.Patterns.Mvvm;

namespace BrineNex.Mobile.WiFiConfiguration.Wizards
{
    /// <summary>
    /// The gateway is on the network but is not registered now: the user can register it later
    /// (signing in, or from the plant list). Next ends the wizard.
    /// </summary>
    public class DiferAssociationBetweenFinalUserAndGatewayStep : WiFiConfigStep<DiferAssociationBetweenFinalUserAndGatewayStep.StepModel>
    {
        public class StepModel : WiFiConfigStepModel
        {
            public ObservableProperty<string> GatewaySerial { get; private set; }

            public IMvvmCommand Next { get; private set; }
        }

        public DiferAssociationBetweenFinalUserAndGatewayStep(WiFiConfigWizard wizard, string gatewaySerial)
            : base(wizard)
        {
            Model.GatewaySerial.Value = gatewaySerial;
            Model.Command(x => x.Next).AlwaysEnabled().Execute(_ => Wizard.Finish());
        }
    }
}
