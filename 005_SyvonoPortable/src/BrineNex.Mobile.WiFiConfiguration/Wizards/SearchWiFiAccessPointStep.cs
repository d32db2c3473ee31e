using System;
using System.Threading.Tasks;
using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Patterns;
using UtilsLite.Patterns.Mvvm;
using UtilsLite.Wizards;

namespace BrineNex.Mobile.WiFiConfiguration.Wizards
{
    /// <summary>
    /// Looks for the gateway behind the access point the phone is connected to, by reading its WiFi configuration,
    /// each time the step is shown. Found: the user chooses the network; not connected to the gateway's access point:
    /// the user is asked to connect; not found after some attempts: <see cref="StepModel.Timeout"/>. The step it leads to
    /// takes its place, so that back does not return to a search that would move on again at once.
    /// </summary>
    public class SearchWiFiAccessPointStep : WiFiConfigStep<SearchWiFiAccessPointStep.StepModel>
    {
        private const int k_attempts = 5;
        private const int k_attemptTimeout = 5000;

        public readonly Injectable<IWiFiConfigManager> WiFiConfigManager = new Injectable<IWiFiConfigManager>();

        private bool m_searching;

        public class StepModel : WiFiConfigStepModel
        {
            /// <summary>The gateway was not found.</summary>
            public ObservableProperty<bool> Timeout { get; private set; }

            /// <summary>The user may skip the WiFi configuration and register a gateway already on the network (signed in).</summary>
            public ObservableProperty<bool> SkipWiFiConfig { get; private set; }
        }

        public SearchWiFiAccessPointStep(WiFiConfigWizard wizard)
            : base(wizard)
        {
            Model.SkipWiFiConfig.Value = WizardContextHelper.UserName(Context) != null;
            wizard.StepChanged += _Handle_Wizard_StepChanged;
        }

        private async void _Handle_Wizard_StepChanged(object sender, EventArgs<eWizDirection> e)
        {
            if (m_searching || !_IsShown())
            {
                return;
            }

            m_searching = true;
            Model.Timeout.Value = false;
            try
            {
                // the step is shown (its change handled) before the search moves on
                await Task.Yield();
                if (!_IsShown())
                {
                    return;
                }
                if (AccessPoint.IsRemoteGwThermo(Context) == false)
                {
                    Wizard.MoveInstead(new ConnectAndroidPhoneToWiFiAccessPointStep(Wizard));
                    return;
                }

                var url = WizardContextHelper.WiFiConfigReadUrl(Context);
                for (int i = 0; i < k_attempts; i++)
                {
                    var result = await WiFiConfigManager._.Download(url, 1, k_attemptTimeout);
                    if (!_IsShown())
                    {
                        return;
                    }
                    if (result.Success)
                    {
                        Wizard.MoveInstead(new ChooseWiFiNetworkStep(Wizard));
                        return;
                    }
                }
                Model.Timeout.Value = true;
            }
            catch (Exception ex)
            {
                ExceptionManager.Manage(ex);
                Model.Timeout.Value = true;
            }
            finally
            {
                m_searching = false;
            }
        }

        private bool _IsShown()
        {
            return ReferenceEquals(WiFiConfigWizard.Current, Wizard) && ReferenceEquals(Wizard.CurrentStep, this);
        }
    }
}
