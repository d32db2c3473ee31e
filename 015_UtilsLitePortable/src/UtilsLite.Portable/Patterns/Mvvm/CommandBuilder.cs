/*
 * Wraps one MvvmCommand of a view model so its setup can be chained: each step changes the shared
 * command and returns the same builder. DependsOn ties the command's Evaluate to a property's
 * Changed event, Enabled stores the rule, and Execute, called last, sets the action, evaluates
 * once and returns the command.
 */
using System;

using UtilsLite.Diagnostics;

namespace UtilsLite.Patterns.Mvvm
{
    /// <summary>
    /// Configures a command of a view model: <c>this.Command(x => x.Save).DependsOn(x => x.Prop).Enabled(x => ...).Execute(_Save)</c>.
    /// </summary>
    public class CommandBuilder<TModel>
        where TModel : VwModel
    {
        #region Fields

        private readonly TModel m_model;
        private readonly MvvmCommand m_command;

        #endregion


        #region Life cycle

        internal CommandBuilder(TModel model, MvvmCommand command)
        {
            Check.That<PreCondition>().WithId("261210174201").IsNotNull(model)
                .WithId("261210174202").IsNotNull(command);

            m_model = model;
            m_command = command;
        }

        #endregion


        #region Methods

        /// <summary>The command is evaluated again whenever the given property changes.</summary>
        public CommandBuilder<TModel> DependsOn(Func<TModel, IObservableProperty> propGetter)
        {
            Check.That<PreCondition>().WithId("261210174203").IsNotNull(propGetter);

            var observable = propGetter(m_model);
            Check.That<PreCondition>().WithId("261210174204").IsNotNull(observable);

            // Each call adds a handler, so calling DependsOn twice for one property evaluates the
            // command twice per change.
            observable.Changed += (s, e) => m_command.Evaluate();
            return this;
        }

        public CommandBuilder<TModel> Enabled(Func<TModel, bool> enabledFunc)
        {
            Check.That<PreCondition>().WithId("261210174205").IsNotNull(enabledFunc);

            // The rule is wrapped to take no argument; a later Enabled or AlwaysEnabled call
            // replaces it.
            m_command.EnabledFunc = () => enabledFunc(m_model);
            return this;
        }

        public CommandBuilder<TModel> AlwaysEnabled()
        {
            return Enabled(x => true);
        }

        /// <summary>Sets the action run by <see cref="IMvvmCommand.Execute"/> and evaluates the command.</summary>
        public IMvvmCommand Execute(Action<object[]> action)
        {
            Check.That<PreCondition>().WithId("261210174206").IsNotNull(action);

            m_command.Action = action;
            // Sets Enabled from the rule at once; with no rule, Enabled keeps its current value.
            m_command.Evaluate();
            return m_command;
        }

        #endregion
    }
}
