/*
 * Handles the app's own link scheme, then closes. Each link acts on the WiFi configuration wizard
 * that is current. When there is no wizard, or the link matches neither known address, nothing
 * happens apart from closing.
 */
using Android.App;
using Android.Content;
using Android.OS;
using BrineNex.Mobile.WiFiConfiguration.Wizards;

namespace QuanoLin.Mobile.Infrastructure
{
    /// <summary>
    /// Opens the app's own links (<see cref="MyLink"/>) and closes: it acts on the WiFi configuration wizard running.
    /// </summary>
    [Activity]
    [IntentFilter(new[] { Intent.ActionView }, Categories = new[] { Intent.CategoryDefault }, DataScheme = MyLink.Scheme)]
    public class MyLinkActivity : Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // A missing intent data gives null, which matches neither address.
            var link = Intent.Data?.ToString();
            var wizard = WiFiConfigWizard.Current;
            if (wizard != null)
            {
                if (link == MyLink.WiFiCfg.SkipWiFiConfig)
                {
                    wizard.SkipWiFiConfig();
                }
                else if (link == MyLink.WiFiCfg.ConfigHiddenNetwork)
                {
                    (wizard.CurrentStep as ChooseWiFiNetworkStep)?.ConfigureHiddenNetwork();
                }
            }
            // Reached on every path, so the activity never stays on screen.
            Finish();
        }
    }
}
