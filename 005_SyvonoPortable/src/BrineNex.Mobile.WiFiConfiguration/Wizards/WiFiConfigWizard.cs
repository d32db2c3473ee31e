using System;
using UtilsLite.Diagnostics;
using UtilsLite.Wizards;

namespace BrineNex.Mobile.WiFiConfiguration.Wizards
{
    /// <summary>
    /// The wizard that puts a new gateway on the home WiFi and registers it to the user:
    /// find the gateway's access point, choose and configure the network, then (signed in) confirm, describe
    /// and register the plant. One runs at a time (<see cref="Current"/>).
    /// </summary>
    public class WiFiConfigWizard : Wizard
    {
        #region Life cycle

        private WiFiConfigWizard(WizardContext context)
            : base(context)
        {
        }

        /// <summary>Creates the wizard with the context that the factory gives and makes it the current one.</summary>
        public static WiFiConfigWizard Create(Func<WizardContext> contextFactory)
        {
            Check.That<PreCondition>().WithId("261210183001").IsNotNull(contextFactory);

            Current = new WiFiConfigWizard(contextFactory());
            return Current;
        }

        #endregion

        #region Properties

        /// <summary>The wizard running; null when none is.</summary>
        public static WiFiConfigWizard Current { get; set; }

        /// <summary>Set when the app went to the background: the wizard starts again from its first step.</summary>
        public static bool RewindRequired { get; set; }

        #endregion

        #region Overrides

        protected override IWizStep _CreateStartStep()
        {
            if (!WizardContextHelper.WiFiScanPermissionsGranted(Context))
            {
                return new AskWiFiScanRuntimePermissionsStep(this);
            }
            return new SearchWiFiAccessPointStep(this);
        }

        /// <summary>
        /// Skips the WiFi configuration of a gateway that is already on the network: the user enters its serial
        /// and registers it.
        /// </summary>
        public void SkipWiFiConfig()
        {
            MoveTo(new EnterPlantDataStep(this, null));
        }

        #endregion

        #region Steps

        internal void MoveTo(IWizStep step)
        {
            _MoveTo(step);
        }

        internal void MoveInstead(IWizStep step)
        {
            _MoveInstead(step);
        }

        internal void Finish()
        {
            _Finish();
        }

        /// <summary>
        /// The step after the WiFi configuration: signed in, the gateway is registered to the user unless
        /// it is already one of the user's; otherwise its registration is left for later.
        /// </summary>
        internal IWizStep StepAfterWiFiConfig(string gatewaySerial)
        {
            var userName = WizardContextHelper.UserName(Context);
            if (userName == null || string.IsNullOrEmpty(gatewaySerial))
            {
                return new DiferAssociationBetweenFinalUserAndGatewayStep(this, gatewaySerial);
            }
            if (WizardContextHelper.MySerials(Context).Contains(gatewaySerial))
            {
                return null;
            }
            return new ConfirmAssociationBetweenFinalUserAndGatewayStep(this, gatewaySerial);
        }

        /// <summary>Moves to the step, or finishes when there is none.</summary>
        internal void MoveToOrFinish(IWizStep step)
        {
            if (step == null)
            {
                Finish();
                return;
            }
            MoveTo(step);
        }

        #endregion
    }
}
