/*
 * Each step creates its own TModel through new() and, in the base constructor, wires the model's
 * Abort command to the wizard, so derived constructors find Abort already in place. Model gives
 * the step its typed model, while the explicit IWizStep.Model hands the wizard the same instance
 * as a WizStepModel.
 */
using UtilsLite.Diagnostics;
using UtilsLite.Patterns.Mvvm;
using UtilsLite.Wizards;

namespace BrineNex.Mobile.WiFiConfiguration.Wizards
{
    /// <summary>
    /// A step of the <see cref="WiFiConfigWizard"/> with the model its fragment binds; every step can abort the wizard.
    /// </summary>
    public abstract class WiFiConfigStep<TModel> : IWizStep
        where TModel : WiFiConfigStepModel, new()
    {
        private readonly WiFiConfigWizard m_wizard;
        private readonly TModel m_model = new TModel();

        protected WiFiConfigStep(WiFiConfigWizard wizard)
        {
            // A null wizard fails this precondition before any field is set.
            Check.That<PreCondition>().WithId("261210183101").IsNotNull(wizard);

            m_wizard = wizard;
            m_model.Command(x => x.Abort).AlwaysEnabled().Execute(_ => m_wizard.Abort());
        }

        public TModel Model
        {
            get { return m_model; }
        }

        WizStepModel IWizStep.Model
        {
            get { return m_model; }
        }

        protected WiFiConfigWizard Wizard
        {
            get { return m_wizard; }
        }

        /// <summary>
        /// Read through the wizard on each access, not stored by the step.
        /// </summary>
        protected WizardContext Context
        {
            get { return m_wizard.Context; }
        }
    }
}
