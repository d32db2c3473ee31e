using System;

using UtilsLite.Diagnostics;

namespace UtilsLite.Patterns.Mvvm
{
    /// <summary>
    /// Builders of the view models: their commands, their computed properties and their bindings to a UI.
    /// </summary>
    public static class VwModelHelper
    {
        /// <summary>Configures the command held by a command property of the view model.</summary>
        public static CommandBuilder<TModel> Command<TModel>(this TModel self, Func<TModel, IMvvmCommand> cmdGetter)
            where TModel : VwModel
        {
            Check.That<PreCondition>().WithId("261210174401").IsNotNull(self)
                .WithId("261210174402").IsNotNull(cmdGetter);

            var command = cmdGetter(self) as MvvmCommand;
            Check.That<PreCondition>().WithId("261210174403").IsNotNull(command);

            return new CommandBuilder<TModel>(self, command);
        }

        /// <summary>Makes an observable property of the view model computed from others.</summary>
        public static ObservableProperty<T>.ComputablePropertyEvaluatorBuilder<TModel> Compute<TModel, T>(this TModel self, Func<TModel, ObservableProperty<T>> propGetter)
            where TModel : VwModel
        {
            Check.That<PreCondition>().WithId("261210174404").IsNotNull(self);

            return new ObservableProperty<T>.ComputablePropertyEvaluatorBuilder<TModel>(self, propGetter);
        }

        /// <summary>Creates the bindings of the view model to a UI, which becomes the listener of its changes.</summary>
        public static UIBindingList<TModel> BindingList<TModel>(this TModel self, IPropertyChangedListener listener)
            where TModel : VwModel
        {
            Check.That<PreCondition>().WithId("261210174405").IsNotNull(self)
                .WithId("261210174406").IsNotNull(listener);

            self.PropertyChangedListener = listener;
            return new UIBindingList<TModel>(self);
        }
    }
}
