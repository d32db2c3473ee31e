/*
 * The constructor keeps the plant-data and GPS models from the earlier steps, ties Retry and Next
 * to State, and starts registering at once. _Register sets State to Registration, builds the
 * request from both models through _Request, awaits the injected proxy and ends in Success or
 * Fail; Retry, enabled only in Fail, runs the same path again.
 */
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
        /// <summary>
        /// The constructor calls _Register, so the adapter has to be available through this field
        /// as soon as the step is built.
        /// </summary>
        public readonly Injectable<IGwRegistrationProxyAdapter> GwRegistrationProxy = new Injectable<IGwRegistrationProxyAdapter>();

        private readonly EnterPlantDataStep.StepModel m_plantData;
        private readonly EnterPlantGpsCoordsStep.StepModel m_gpsCoords;

        public class StepModel : WiFiConfigStepModel, IWizStepModelWithSerial
        {
            /// <summary>
            /// Registration enables neither command, Fail enables only Retry and Success enables
            /// only Next.
            /// </summary>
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
            // Copied once at construction; later edits to the plant data's serial do not change
            // it.
            Model.GatewaySerial.Value = plantData.GatewaySerial.Value;

            Model.Command(x => x.Retry)
                .DependsOn(x => x.State)
                .Enabled(x => x.State.Value == StepModel.eState.Fail)
                .Execute(_ => _Register());
            Model.Command(x => x.Next)
                .DependsOn(x => x.State)
                .Enabled(x => x.State.Value == StepModel.eState.Success)
                .Execute(_ => Wizard.Finish());

            // Registration starts as the step is created, after both commands are wired to State.
            _Register();
        }

        private GwRegistrationRequestDTO _Request()
        {
            // Missing choices become a null name and id 0, and a null GPS model gives a null
            // postal code and 0 coordinates; for example, with no Admin2 chosen, Admin2Id is 0 and
            // Admin2Name is null.
            var location = new LocationDTO
            {
                CountryCode = m_plantData.Country.Value?.Code,
                Admin1Id = m_plantData.Admin1.Value?.Id ?? 0,
                Admin1Name = m_plantData.Admin1.Value?.Name,
                Admin2Id = m_plantData.Admin2.Value?.Id ?? 0,
                Admin2Name = m_plantData.Admin2.Value?.Name,
                CityId = m_plantData.City.Value?.Id ?? 0,
                CityName = m_plantData.City.Value?.Name,
                Address = m_plantData.Address.Value,
                PostalCode = m_gpsCoords?.PostalCode.Value,
                Latitude = m_gpsCoords?.Latitude.Value ?? 0,
                Longitude = m_gpsCoords?.Longitude.Value ?? 0
            };
            return new GwRegistrationRequestDTO
            {
                GatewaySerial = m_plantData.GatewaySerial.Value,
                PlantName = m_plantData.Nickname.Value,
                Location = location
            };
        }

        /// <summary>
        /// Nothing awaits this method, so the constructor and Retry return before the outcome
        /// arrives, and every exception has to be caught here.
        /// </summary>
        private async void _Register()
        {
            Model.State.Value = StepModel.eState.Registration;
            try
            {
                // With CancellationToken.None the call is not cancelled if the user leaves the
                // step, and State is still set when it completes.
                var result = await GwRegistrationProxy._.Register(_Request(), WizardContextHelper.AppId(Context), CancellationToken.None);
                // A reply with Success false is treated the same as an exception: State becomes
                // Fail and Retry becomes enabled.
                Model.State.Value = result.Success ? StepModel.eState.Success : StepModel.eState.Fail;
            }
            catch (Exception ex)
            {
                // The exception is reported, then the step shows Fail so the user can retry.
                ExceptionManager.Manage(ex);
                Model.State.Value = StepModel.eState.Fail;
            }
        }
    }
}
