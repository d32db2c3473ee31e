namespace UtilsLite.Wizards
{
    /// <summary>
    /// The way a <see cref="Wizard"/> moved to its current step.
    /// </summary>
    public enum eWizDirection
    {
        Forward,
        Backward
    }
}
