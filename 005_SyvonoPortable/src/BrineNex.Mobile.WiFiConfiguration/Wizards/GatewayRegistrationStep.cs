using System;
using System.Threading;
using BrineNex.Common.Communications.Models;
using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Patterns;
using UtilsLite.Patterns.Mvvm;
using UtilsLite.Wizards;

namespace BrineNex.Mobile.WiFiConfiguration.Wizards
{
    /// <summary>
    /// Registers the gateway to the user in the cloud as soon as the step is created; on failure the user
    /// may retry, on success Next ends the wizard (which then opens the new plant).
    /// </summary>
    public class GatewayRegistrationStep : WiFiConfigStep<GatewayRegistrationStep.StepModel>
    {
        public readonly Injectable<IGwRegistrationProxyAdapter> GwRegistrationProxy = new Injectable<IGwRegistrationProxyAdapter>();

        private readonly EnterPlantDataStep.StepModel m_plantData;
        private readonly EnterPlantGpsCoordsStep.StepModel m_gpsCoords;

        public class StepModel : WiFiConfigStepModel, IWizStepModelWithSerial
        {
            public enum eState
            {
                Registration,
                Success,
                Fail
            }

            public ObservableProperty<eState> State { get; private set; }
            public ObservableProperty<string> GatewaySerial { get; private set; }

            public IMvvmCommand Retry { get; private set; }
            public IMvvmCommand Next { get; private set; }
        }

        public GatewayRegistrationStep(WiFiConfigWizard wizard, EnterPlantDataStep.StepModel plantData, EnterPlantGpsCoordsStep.StepModel gpsCoords)
            : base(wizard)
        {
            m_plantData = plantData;
            m_gpsCoords = gpsCoords;
            Model.GatewaySerial.Value = plantData.GatewaySerial.Value;

            Model.Command(x => x.Retry)
                .DependsOn(x => x.State)
                .Enabled(x => x.State.Value == StepModel.eState.Fail)
                .Execute(_ => _Register());
            Model.Command(x => x.Next)
                .DependsOn(x => x.State)
                .Enabled(x => x.State.Value == StepModel.eState.Success)
                .Execute(_ => Wizard.Finish());

            _Register();
        }

        // The request of the cloud's registration (GwRegistrationRequestDTO, part 004) has no members yet: the plant's data
        // (m_plantData: serial, nickname, site) and coordinates (m_gpsCoords, null when the map was skipped) go in it once it has.
        private GwRegistrationRequestDTO _Request()
        {
            return new GwRegistrationRequestDTO();
        }

        private async void _Register()
        {
            Model.State.Value = StepModel.eState.Registration;
            try
            {
                var result = await GwRegistrationProxy._.Register(_Request(), WizardContextHelper.AppId(Context), CancellationToken.None);
                Model.State.Value = result.Success ? StepModel.eState.Success : StepModel.eState.Fail;
            }
            catch (Exception ex)
            {
                ExceptionManager.Manage(ex);
                Model.State.Value = StepModel.eState.Fail;
            }
        }
    }
}
