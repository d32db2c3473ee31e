/*
 * Wizard step fragment contract that listens for property changes, matches step models, and
 * exposes its fragment.
 */
using UtilsLite.Patterns.Mvvm;
using UtilsLite.Wizards;
using Android.Support.V4.App;

namespace QuanoLin.Mobile.NewWiFiConfiguration
{
    // Interface unhiding the fragment
    public interface IWizStepFragment : IPropertyChangedListener
    {
        bool HasModel(WizStepModel model);
        Fragment TheFragment { get; }
        bool IsProductRegistrationStep { get; }
    }
}
