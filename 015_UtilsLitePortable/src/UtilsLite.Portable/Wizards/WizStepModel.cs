using UtilsLite.Patterns.Mvvm;

namespace UtilsLite.Wizards
{
    /// <summary>
    /// The view model of a step of a <see cref="Wizard"/>, bound to the UI of that step.
    /// </summary>
    public abstract class WizStepModel : VwModel
    {
    }
}
