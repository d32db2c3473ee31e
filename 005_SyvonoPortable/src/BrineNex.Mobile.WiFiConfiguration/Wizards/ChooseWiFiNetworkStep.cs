using System.Collections.Generic;
using System.Linq;
using UtilsLite.Patterns;
using UtilsLite.Patterns.Mvvm;

namespace BrineNex.Mobile.WiFiConfiguration.Wizards
{
    /// <summary>
    /// The networks the gateway sees, strongest first; the user picks one (or a hidden one) to configure.
    /// </summary>
    public class ChooseWiFiNetworkStep : WiFiConfigStep<ChooseWiFiNetworkStep.StepModel>
    {
        public readonly Injectable<IWiFiConfigManager> WiFiConfigManager = new Injectable<IWiFiConfigManager>();

        private readonly WiFiConfig m_config;

        public class StepModel : WiFiConfigStepModel
        {
            public enum eState
            {
                Progress,
                Ready
            }

            public ObservableProperty<eState> State { get; private set; }

            /// <summary>The networks: SSID and the text shown for it.</summary>
            public ObservableProperty<IList<KeyValuePair<string, string>>> NetworkList { get; private set; }

            /// <summary>The user may configure a network the gateway does not see.</summary>
            public ObservableProperty<bool> ConfigureHiddenNetwork { get; private set; }

            public IMvvmCommand NotInList { get; private set; }

            /// <summary>Configures the network whose SSID is the argument.</summary>
            public IMvvmCommand ConfigureNetwork { get; private set; }
        }

        public ChooseWiFiNetworkStep(WiFiConfigWizard wizard)
            : base(wizard)
        {
            Model.State.Value = StepModel.eState.Progress;

            m_config = WiFiConfigManager._.CurrentConfig;
            var ssids = m_config.Ssid == null ? new List<string>() : m_config.Ssid.Options.ToList();
            var rssis = m_config.RssiList ?? new List<double>();

            Model.NetworkList.Value = ssids
                .Select((ssid, i) => new { ssid, rssi = i < rssis.Count ? rssis[i] : double.MinValue })
                .Where(x => !string.IsNullOrEmpty(x.ssid))
                .OrderByDescending(x => x.rssi)
                .Select(x => new KeyValuePair<string, string>(x.ssid, x.ssid))
                .ToList();
            Model.ConfigureHiddenNetwork.Value = true;
            Model.State.Value = StepModel.eState.Ready;

            Model.Command(x => x.NotInList)
                .AlwaysEnabled()
                .Execute(_ => Wizard.MoveTo(new NotInListStep(Wizard)));

            Model.Command(x => x.ConfigureNetwork)
                .AlwaysEnabled()
                .Execute(args => Wizard.MoveTo(new ConfigureWiFiNetworkStep(Wizard, m_config, (string)args[0], false)));
        }

        /// <summary>Configures a network that the gateway does not see.</summary>
        public void ConfigureHiddenNetwork()
        {
            Wizard.MoveTo(new ConfigureWiFiNetworkStep(Wizard, m_config, null, true));
        }
    }
}
