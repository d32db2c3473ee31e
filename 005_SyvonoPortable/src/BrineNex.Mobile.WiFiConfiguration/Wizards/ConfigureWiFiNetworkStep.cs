/*
 * Collects what the gateway needs to join one network and writes it. The constructor fills the
 * choice lists, seeds the model from the downloaded configuration passed in, and binds Next. Next
 * is enabled only while _IsValid passes and no write is running. Executing it clones the
 * configuration, applies the user's entries, uploads the result and moves on. The passed
 * configuration itself is never changed.
 */
using System.Collections.Generic;
using UtilsLite.Patterns;
using UtilsLite.Patterns.Mvvm;

namespace BrineNex.Mobile.WiFiConfiguration.Wizards
{
    /// <summary>
    /// The user enters the password (and, for a hidden network, its name and authentication; without DHCP,
    /// the addresses) and the configuration is written to the gateway, which then joins the network.
    /// </summary>
    public class ConfigureWiFiNetworkStep : WiFiConfigStep<ConfigureWiFiNetworkStep.StepModel>
    {
        /// <summary>
        /// Checked against the untrimmed entry, although the trimmed SSID is what gets written.
        /// </summary>
        private const int k_maxSsidLength = 32;
        /// <summary>
        /// Applies to every authentication except open and WEP; WEP needs only a non-empty
        /// password.
        /// </summary>
        private const int k_minWpaPasswordLength = 8;

        public readonly Injectable<IWiFiConfigManager> WiFiConfigManager = new Injectable<IWiFiConfigManager>();
        public readonly Injectable<IWiFiConfigTextProvider> TextProvider = new Injectable<IWiFiConfigTextProvider>();

        /// <summary>
        /// Kept as received and cloned before each write, so a failed or repeated write starts from
        /// the downloaded values.
        /// </summary>
        private readonly WiFiConfig m_config;

        public class StepModel : WiFiConfigStepModel
        {
            public ObservableProperty<string> Ssid { get; private set; }
            public ObservableProperty<bool> IsHiddenNetwork { get; private set; }
            public ObservableProperty<eWiFiAuth> Auth { get; private set; }
            public ObservableProperty<IList<KeyValuePair<eWiFiAuth, string>>> AuthList { get; private set; }
            public ObservableProperty<eWepAuth> WepAuth { get; private set; }
            public ObservableProperty<IList<KeyValuePair<eWepAuth, string>>> WepAuthList { get; private set; }
            public ObservableProperty<bool> WepAuthVisible { get; private set; }
            public ObservableProperty<string> WiFiPassword { get; private set; }
            public ObservableProperty<bool> WiFiPasswordVisible { get; private set; }
            public ObservableProperty<bool> EnterPasswordPromptVisible { get; private set; }
            public ObservableProperty<bool> PasswordMasked { get; private set; }
            public ObservableProperty<bool> Dhcp { get; private set; }
            public ObservableProperty<string> Address { get; private set; }
            public ObservableProperty<string> NetworkMask { get; private set; }
            public ObservableProperty<string> Gateway { get; private set; }
            public ObservableProperty<string> Dns { get; private set; }

            /// <summary>The configuration is being written to the gateway.</summary>
            public ObservableProperty<bool> WritingWiFiConfig { get; private set; }

            public IMvvmCommand Next { get; private set; }
        }

        public ConfigureWiFiNetworkStep(WiFiConfigWizard wizard, WiFiConfig config, string ssid, bool isHiddenNetwork)
            : base(wizard)
        {
            m_config = config;

            var texts = TextProvider._;
            Model.AuthList.Value = new List<KeyValuePair<eWiFiAuth, string>>
            {
                new KeyValuePair<eWiFiAuth, string>(eWiFiAuth.AUTH_WPA2, texts.Wpa2Auth),
                new KeyValuePair<eWiFiAuth, string>(eWiFiAuth.AUTH_WPA_WPA2, texts.MixedWpaWpa2Auth),
                new KeyValuePair<eWiFiAuth, string>(eWiFiAuth.AUTH_WPA, texts.WpaAuth),
                new KeyValuePair<eWiFiAuth, string>(eWiFiAuth.AUTH_WEP, texts.WepAuth),
                new KeyValuePair<eWiFiAuth, string>(eWiFiAuth.AUTH_OPEN, texts.OpenAuth)
            };
            Model.WepAuthList.Value = new List<KeyValuePair<eWepAuth, string>>
            {
                new KeyValuePair<eWepAuth, string>(eWepAuth.Open, texts.OpenWepAuth),
                new KeyValuePair<eWepAuth, string>(eWepAuth.SharedKey, texts.SharedKeyWepAuth)
            };

            Model.Ssid.Value = ssid;
            Model.IsHiddenNetwork.Value = isHiddenNetwork;
            // A hidden network starts as WPA2; a listed one takes its authentication from the
            // gateway's list, and AuthFor also gives WPA2 when the SSID is not there.
            Model.Auth.Value = isHiddenNetwork ? eWiFiAuth.AUTH_WPA2 : config.AuthFor(ssid);
            // Without a DHCP setting the step assumes DHCP, so the address fields are not checked.
            Model.Dhcp.Value = config.Dhcp == null || config.Dhcp.Value == eWiFiDhcp.Dhcp;
            Model.PasswordMasked.Value = true;
            // Run once so the first display matches the starting authentication, then again on
            // every change of Auth.
            _UpdateVisibility();

            Model.Auth.Changed += (s, e) => _UpdateVisibility();

            // The properties listed are those that Enabled and _IsValid read, WritingWiFiConfig
            // included.
            Model.Command(x => x.Next)
                .DependsOn(x => x.Ssid)
                .DependsOn(x => x.Auth)
                .DependsOn(x => x.WiFiPassword)
                .DependsOn(x => x.Dhcp)
                .DependsOn(x => x.Address)
                .DependsOn(x => x.NetworkMask)
                .DependsOn(x => x.Gateway)
                .DependsOn(x => x.Dns)
                .DependsOn(x => x.WritingWiFiConfig)
                .Enabled(x => !x.WritingWiFiConfig.Value && _IsValid())
                .Execute(_ => _WriteConfig());
        }

        private void _UpdateVisibility()
        {
            var open = Model.Auth.Value == eWiFiAuth.AUTH_OPEN;
            Model.WiFiPasswordVisible.Value = !open;
            Model.EnterPasswordPromptVisible.Value = !open;
            // The WEP mode is shown only for a hidden network using WEP; the model's WepAuth is
            // written in every case.
            Model.WepAuthVisible.Value = Model.IsHiddenNetwork.Value && Model.Auth.Value == eWiFiAuth.AUTH_WEP;
        }

        private bool _IsValid()
        {
            var ssid = Model.Ssid.Value;
            if (string.IsNullOrWhiteSpace(ssid) || ssid.Length > k_maxSsidLength)
            {
                return false;
            }

            var password = Model.WiFiPassword.Value ?? string.Empty;
            // For example, WPA with a seven-character password fails, WEP with one character
            // passes, and open ignores the password.
            switch (Model.Auth.Value)
            {
                case eWiFiAuth.AUTH_OPEN:
                    break;
                case eWiFiAuth.AUTH_WEP:
                    if (password.Length == 0)
                    {
                        return false;
                    }
                    break;
                default:
                    if (password.Length < k_minWpaPasswordLength)
                    {
                        return false;
                    }
                    break;
            }

            // With static addresses all four must parse as IPv4; a null field parses as invalid.
            if (!Model.Dhcp.Value)
            {
                foreach (var address in new[] { Model.Address.Value, Model.NetworkMask.Value, Model.Gateway.Value, Model.Dns.Value })
                {
                    if (!IpAddress.Parse(address).IsValid)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        private void _WriteConfig()
        {
            var config = m_config.Clone();
            var ssid = Model.Ssid.Value.Trim();

            if (config.Ssid == null)
            {
                config.Ssid = new WiFiCfgOption<string>();
            }
            // An SSID not in the list, as a hidden one usually is, is appended with its
            // authentication at the same index, since AuthFor matches Options and AuthList by
            // position. If AuthList is short it is first padded with WPA2: three options and two
            // authentications become four options, the padding makes three, and the new one is the
            // fourth.
            if (!config.Ssid.Options.Contains(ssid))
            {
                config.Ssid.Options.Add(ssid);
                config.AuthList = config.AuthList ?? new List<eWiFiAuth>();
                while (config.AuthList.Count < config.Ssid.Options.Count - 1)
                {
                    config.AuthList.Add(eWiFiAuth.AUTH_WPA2);
                }
                config.AuthList.Add(Model.Auth.Value);
            }
            config.Ssid.Value = ssid;
            // An open network is written with an empty password, whatever was typed.
            config.Password = Model.Auth.Value == eWiFiAuth.AUTH_OPEN ? string.Empty : Model.WiFiPassword.Value;
            config.WepAuth = new WiFiCfgOption<eWepAuth> { Value = Model.WepAuth.Value };
            config.Dhcp = new WiFiCfgOption<eWiFiDhcp> { Value = Model.Dhcp.Value ? eWiFiDhcp.Dhcp : eWiFiDhcp.Static };
            // With DHCP, the addresses from the cloned configuration are left as they were.
            if (!Model.Dhcp.Value)
            {
                config.IpConfig.Address = IpAddress.Parse(Model.Address.Value);
                config.IpConfig.NetworkMask = IpAddress.Parse(Model.NetworkMask.Value);
                config.IpConfig.Gateway = IpAddress.Parse(Model.Gateway.Value);
                config.IpConfig.Dns = IpAddress.Parse(Model.Dns.Value);
            }

            // The flag disables Next for the length of the upload; finally clears it even when
            // Upload throws, and in that case the wizard does not move on.
            Model.WritingWiFiConfig.Value = true;
            try
            {
                WiFiConfigManager._.Upload(WizardContextHelper.WiFiConfigWriteUrl(Context), config, Model.IsHiddenNetwork.Value);
            }
            finally
            {
                Model.WritingWiFiConfig.Value = false;
            }

            // The next step is chosen from the gateway serial of the written configuration.
            Wizard.MoveToOrFinish(Wizard.StepAfterWiFiConfig(config.GatewaySerial));
        }
    }
}
