using UtilsLite.Patterns.Mvvm;

namespace BrineNex.Mobile.WiFiConfiguration.Wizards
{
    /// <summary>
    /// Asks the user to connect the phone to the gateway's access point in the WiFi settings; coming back
    /// to the app starts the wizard again from the search.
    /// </summary>
    public class ConnectAndroidPhoneToWiFiAccessPointStep : WiFiConfigStep<ConnectAndroidPhoneToWiFiAccessPointStep.StepModel>
    {
        public class StepModel : WiFiConfigStepModel
        {
            /// <summary>The user may skip the WiFi configuration (signed in).</summary>
            public ObservableProperty<bool> SkipWiFiConfig { get; private set; }
        }

        public ConnectAndroidPhoneToWiFiAccessPointStep(WiFiConfigWizard wizard)
            : base(wizard)
        {
            Model.SkipWiFiConfig.Value = WizardContextHelper.UserName(Context) != null;
        }
    }
}
