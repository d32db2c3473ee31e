using UtilsLite.Patterns.Mvvm;

namespace UtilsLite.Wizards
{
    /// <summary>
    /// A step model that knows the serial number of the gateway the wizard works on.
    /// </summary>
    public interface IWizStepModelWithSerial
    {
        /// <summary>
        /// Get-only: users of the interface cannot replace the property object.
        /// </summary>
        ObservableProperty<string> GatewaySerial { get; }
    }
}
