using UtilsLite.Patterns.Mvvm;

namespace BrineNex.Mobile.WiFiConfiguration.Wizards
{
    /// <summary>
    /// Asks the user for the permission that WiFi scans need (location, Android 6 and above);
    /// once granted the search of the gateway's access point starts.
    /// </summary>
    public class AskWiFiScanRuntimePermissionsStep : WiFiConfigStep<AskWiFiScanRuntimePermissionsStep.StepModel>
    {
        public class StepModel : WiFiConfigStepModel
        {
            /// <summary>Goes on once the permission is granted.</summary>
            public IMvvmCommand Next { get; private set; }
        }

        public AskWiFiScanRuntimePermissionsStep(WiFiConfigWizard wizard)
            : base(wizard)
        {
            Model.Command(x => x.Next)
                .AlwaysEnabled()
                .Execute(_ =>
                {
                    if (WizardContextHelper.WiFiScanPermissionsGranted(Context))
                    {
                        Wizard.MoveTo(new SearchWiFiAccessPointStep(Wizard));
                    }
                });
        }
    }
}
