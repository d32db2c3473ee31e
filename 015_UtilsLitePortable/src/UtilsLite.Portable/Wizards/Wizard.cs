using System;
using System.Collections.Generic;
using System.Linq;

using UtilsLite.Diagnostics;
using UtilsLite.Patterns.Mvvm;

namespace UtilsLite.Wizards
{
    /// <summary>
    /// A sequence of steps shown one at a time. The subclass gives the first step and moves forward
    /// (<see cref="_MoveTo"/>, <see cref="_MoveInstead"/>, <see cref="_Finish"/>); <see cref="Back"/> returns to the previous step.
    /// </summary>
    public abstract class Wizard : VwModel
    {
        #region Fields

        private readonly WizardContext m_context;
        private readonly List<IWizStep> m_path = new List<IWizStep>();
        private IWizStep m_startStep;

        #endregion


        #region Events

        public event EventHandler<EventArgs<eWizDirection>> StepChanged;
        public event EventHandler<EventArgs<IWizStep>> BeforeLeavingStep;
        public event EventHandler<EventArgs<IWizStep>> Aborted;
        public event EventHandler<EventArgs<IList<WizStepModel>>> Finished;

        #endregion


        #region Life cycle

        protected Wizard(WizardContext context)
        {
            Check.That<PreCondition>().WithId("261210175401").IsNotNull(context);

            m_context = context;

            this.Command(x => x.Back)
                .Enabled(x => x.m_path.Count > 1)
                .Execute(_ => _MoveBack());
        }

        #endregion


        #region Properties

        public WizardContext Context
        {
            get { return m_context; }
        }

        /// <summary>Returns to the previous step; enabled when there is one.</summary>
        public IMvvmCommand Back { get; protected set; }

        /// <summary>The step shown; null before <see cref="Start"/>.</summary>
        public IWizStep CurrentStep
        {
            get { return m_path.LastOrDefault(); }
        }

        public IWizStep CurrentOrStartStep
        {
            get { return CurrentStep ?? _StartStep(); }
        }

        #endregion


        #region Methods

        /// <summary>Shows the first step, unless the wizard has already started.</summary>
        public void Start()
        {
            if (m_path.Count > 0)
            {
                return;
            }

            m_path.Add(_StartStep());
            _OnStepChanged(eWizDirection.Forward);
        }

        /// <summary>Goes back to the first step.</summary>
        public void Rewind()
        {
            if (m_path.Count == 0 || (m_path.Count == 1 && m_path[0] == m_startStep))
            {
                return;
            }

            _RaiseBeforeLeavingStep();
            m_path.Clear();
            m_path.Add(_StartStep());
            _OnStepChanged(eWizDirection.Backward);
        }

        public void Abort()
        {
            Aborted?.Invoke(this, new EventArgs<IWizStep>(CurrentStep));
        }

        #endregion


        #region Overridables

        protected abstract IWizStep _CreateStartStep();

        #endregion


        #region Protected helpers

        /// <summary>Shows the next step.</summary>
        protected void _MoveTo(IWizStep step)
        {
            Check.That<PreCondition>().WithId("261210175402").IsNotNull(step);

            _RaiseBeforeLeavingStep();
            m_path.Add(step);
            _OnStepChanged(eWizDirection.Forward);
        }

        /// <summary>Shows the next step in place of the current one (a step that only leads on), which back then does not return to.</summary>
        protected void _MoveInstead(IWizStep step)
        {
            Check.That<PreCondition>().WithId("261212101501").IsNotNull(step);

            _RaiseBeforeLeavingStep();
            m_path.RemoveAt(m_path.Count - 1);
            m_path.Add(step);
            _OnStepChanged(eWizDirection.Forward);
        }

        /// <summary>Ends the wizard with the models of the steps it went through.</summary>
        protected void _Finish()
        {
            var models = m_path.Select(x => x.Model).ToList();
            Finished?.Invoke(this, new EventArgs<IList<WizStepModel>>(models));
        }

        #endregion


        #region Implementation

        private IWizStep _StartStep()
        {
            if (m_startStep == null)
            {
                m_startStep = _CreateStartStep();
                Check.That<PostCondition>().WithId("261210175403").IsNotNull(m_startStep);
            }
            return m_startStep;
        }

        private void _MoveBack()
        {
            if (m_path.Count <= 1)
            {
                return;
            }

            _RaiseBeforeLeavingStep();
            m_path.RemoveAt(m_path.Count - 1);
            _OnStepChanged(eWizDirection.Backward);
        }

        private void _RaiseBeforeLeavingStep()
        {
            var current = CurrentStep;
            if (current != null)
            {
                BeforeLeavingStep?.Invoke(this, new EventArgs<IWizStep>(current));
            }
        }

        private void _OnStepChanged(eWizDirection direction)
        {
            Back.Evaluate();
            StepChanged?.Invoke(this, new EventArgs<eWizDirection>(direction));
        }

        #endregion
    }
}
