namespace BrineNex.Mobile.WiFiConfiguration.Wizards
{
    /// <summary>
    /// Tells the user what to do when the home network is not among those the gateway sees; back returns to the list.
    /// </summary>
    public class NotInListStep : WiFiConfigStep<NotInListStep.StepModel>
    {
        public class StepModel : WiFiConfigStepModel
        {
        }

        public NotInListStep(WiFiConfigWizard wizard)
            : base(wizard)
        {
        }
    }
}
