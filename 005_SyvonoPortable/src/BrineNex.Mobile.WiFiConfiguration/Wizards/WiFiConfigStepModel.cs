using UtilsLite.Patterns.Mvvm;
using UtilsLite.Wizards;

namespace BrineNex.Mobile.WiFiConfiguration.Wizards
{
    /// <summary>
    /// The model of a step of the <see cref="WiFiConfigWizard"/>.
    /// </summary>
    public abstract class WiFiConfigStepModel : WizStepModel
    {
        /// <summary>Aborts the wizard.</summary>
        public IMvvmCommand Abort { get; protected set; }
    }
}
