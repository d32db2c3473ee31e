namespace UtilsLite.Wizards
{
    /// <summary>
    /// A step of a <see cref="Wizard"/>.
    /// </summary>
    public interface IWizStep
    {
        WizStepModel Model { get; }
    }
}
