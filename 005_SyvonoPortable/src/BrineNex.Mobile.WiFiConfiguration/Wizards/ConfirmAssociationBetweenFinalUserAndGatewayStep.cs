/*
 * The step shows the gateway serial and the signed-in user's name and display name, all read once
 * in the constructor, and its Next command hands the serial on to a new EnterPlantDataStep.
 */
using UtilsLite.Patterns.Mvvm;

namespace BrineNex.Mobile.WiFiConfiguration.Wizards
{
    /// <summary>
    /// Asks the signed-in user to confirm that the gateway becomes one of theirs; Next goes on to the plant's data.
    /// </summary>
    public class ConfirmAssociationBetweenFinalUserAndGatewayStep : WiFiConfigStep<ConfirmAssociationBetweenFinalUserAndGatewayStep.StepModel>
    {
        public class StepModel : WiFiConfigStepModel
        {
            public ObservableProperty<string> GatewaySerial { get; private set; }
            public ObservableProperty<string> UserName { get; private set; }
            public ObservableProperty<string> UserDisplayName { get; private set; }

            public IMvvmCommand Next { get; private set; }
        }

        public ConfirmAssociationBetweenFinalUserAndGatewayStep(WiFiConfigWizard wizard, string gatewaySerial)
            : base(wizard)
        {
            Model.GatewaySerial.Value = gatewaySerial;
            // Both names come from the wizard context and are null when the context holds no such
            // value.
            Model.UserName.Value = WizardContextHelper.UserName(Context);
            Model.UserDisplayName.Value = WizardContextHelper.UserDisplayName(Context);
            // Next needs no input to be enabled; the serial passed on is the constructor argument,
            // so a later change to Model.GatewaySerial does not reach the next step.
            Model.Command(x => x.Next)
                .AlwaysEnabled()
                .Execute(_ => Wizard.MoveTo(new EnterPlantDataStep(Wizard, gatewaySerial)));
        }
    }
}
