using System;

using UtilsLite.Diagnostics;

namespace UtilsLite.Patterns.Mvvm
{
    /// <summary>
    /// The command that <see cref="VwModel"/> puts in its <see cref="IMvvmCommand"/> properties;
    /// <see cref="CommandBuilder{TModel}"/> gives it its enabling rule and its action.
    /// </summary>
    internal class MvvmCommand : IMvvmCommand
    {
        #region Fields

        private readonly string m_name;
        private readonly ObservableProperty<bool> m_enabled = new ObservableProperty<bool>();
        private Func<bool> m_enabledFunc;
        private Action<object[]> m_action;

        #endregion


        #region Life cycle

        public MvvmCommand(VwModel model, string name)
        {
            Check.That<PreCondition>().WithId("261210174101").IsNotNull(model)
                .WithId("261210174102").IsNotNullOrEmpty(name);

            m_name = name;
            m_enabled.Name.TryInitialize(name + ".Enabled");
            m_enabled.ViewModel.TryInitialize(model);
        }

        #endregion


        #region Properties

        public string Name
        {
            get { return m_name; }
        }

        public ObservableProperty<bool> Enabled
        {
            get { return m_enabled; }
        }

        internal Func<bool> EnabledFunc
        {
            set { m_enabledFunc = value; }
        }

        internal Action<object[]> Action
        {
            set { m_action = value; }
        }

        #endregion


        #region Methods

        /// <summary>Recomputes <see cref="Enabled"/> with the enabling rule.</summary>
        public void Evaluate()
        {
            if (m_enabledFunc != null)
            {
                m_enabled.Value = m_enabledFunc();
            }
        }

        /// <summary>Runs the action with the arguments of the UI, only if the command is enabled.</summary>
        public void Execute(params object[] args)
        {
            Evaluate();
            if (!m_enabled.Value || m_action == null)
            {
                return;
            }

            m_action(args ?? new object[0]);
        }

        #endregion
    }
}
