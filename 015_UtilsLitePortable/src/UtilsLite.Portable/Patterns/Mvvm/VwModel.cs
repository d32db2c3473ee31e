using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

using UtilsLite.Diagnostics;
using UtilsLite.Reflection;

namespace UtilsLite.Patterns.Mvvm
{
    /// <summary>
    /// Base of the view models. On construction it creates its observable properties and its commands
    /// (<see cref="_DoInitObservables"/>), names them after their property and attaches them to itself;
    /// their changes go to the <see cref="PropertyChangedListener"/> (the UI).
    /// </summary>
    public abstract class VwModel
    {
        #region Fields

        private readonly List<IObservableProperty> m_observables = new List<IObservableProperty>();
        private readonly List<IMvvmCommandBase> m_commands = new List<IMvvmCommandBase>();
        private IPropertyChangedListener m_propertyChangedListener;

        #endregion


        #region Life cycle

        protected VwModel()
        {
            _DoInitObservables();
        }

        #endregion


        #region Properties

        /// <summary>
        /// When false (the default), an exception thrown while the UI shows a change of the model is thrown again after being managed.
        /// </summary>
        public static bool SuppressExceptions { get; set; }

        /// <summary>The listener of the property changes (the UI); null when nobody listens.</summary>
        public IPropertyChangedListener PropertyChangedListener
        {
            get { return m_propertyChangedListener; }
            set { m_propertyChangedListener = value; }
        }

        public IEnumerable<IMvvmCommandBase> Commands
        {
            get { return m_commands; }
        }

        public IEnumerable<IObservableProperty> ObservableProperties
        {
            get { return m_observables; }
        }

        #endregion


        #region Methods

        public void NotifyPropertyChanged(string propertyName)
        {
            var listener = m_propertyChangedListener;
            if (listener != null)
            {
                listener.OnPropertyChanged(this, propertyName);
            }
        }

        /// <summary>Clears the errors of the properties, then lets the view model set them (<see cref="_DoValidate"/>).</summary>
        public void Validate()
        {
            foreach (var observable in m_observables.OfType<IObservablePropertyEx>())
            {
                observable.ResetError(false);
            }
            _DoValidate();
        }

        public bool AnyError()
        {
            return m_observables.OfType<IObservablePropertyEx>().Any(x => x.Error.Value);
        }

        /// <summary>The error texts of the properties in error, by property name.</summary>
        public IDictionary<string, string> Errors()
        {
            var errors = new Dictionary<string, string>();
            foreach (var observable in m_observables.Where(x => x is IObservablePropertyEx))
            {
                var observableEx = (IObservablePropertyEx)observable;
                if (observableEx.Error.Value)
                {
                    errors[observable.Name.Value] = observableEx.ErrorText.Value;
                }
            }
            return errors;
        }

        public void ResetDirty(bool withoutPulse = false)
        {
            foreach (var observable in m_observables.OfType<IObservablePropertyEx>())
            {
                observable.ResetDirty(withoutPulse);
            }
        }

        #endregion


        #region Overridables

        /// <summary>Sets the error texts of the properties in error; does nothing by default.</summary>
        protected virtual void _DoValidate()
        {
        }

        /// <summary>
        /// Creates every public observable property and command property that has a setter and no value yet.
        /// Overrides may register theirs with <see cref="_AddObservable{TModel,TProp}"/> and <see cref="_AddCommand{TModel}"/>.
        /// </summary>
        protected virtual void _DoInitObservables()
        {
            foreach (var property in GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public))
            {
                var setter = property.GetSetMethod(true);
                if (setter == null || property.GetIndexParameters().Length > 0)
                {
                    continue;
                }

                var type = property.PropertyType;
                var isObservable = property.IsObservableProperty() && !type.IsAbstract && !type.IsInterface;
                var isCommand = !isObservable && property.IsMvvmCommand() && type.IsAssignableFrom(typeof(MvvmCommand));
                if ((!isObservable && !isCommand) || property.GetValue(this) != null)
                {
                    continue;
                }

                if (isObservable)
                {
                    var observable = (IObservableProperty)Activator.CreateInstance(type);
                    setter.Invoke(this, new object[] { observable });
                    _Register(observable, property.Name);
                }
                else
                {
                    var command = new MvvmCommand(this, property.Name);
                    setter.Invoke(this, new object[] { command });
                    m_commands.Add(command);
                }
            }
        }

        #endregion


        #region Protected helpers

        protected static void _AddObservable<TModel, TProp>(TModel self, Expression<Func<TModel, TProp>> getter, Action<TModel, TProp> setter)
            where TModel : VwModel
            where TProp : class, IObservableProperty, new()
        {
            Check.That<PreCondition>().WithId("261210174301").IsNotNull(self)
                .WithId("261210174302").IsNotNull(getter)
                .WithId("261210174303").IsNotNull(setter);

            if (getter.Compile()(self) != null)
            {
                return;
            }

            var observable = new TProp();
            setter(self, observable);
            self._Register(observable, ReflectionHelper.PropertyName(self, getter));
        }

        protected static void _AddCommand<TModel>(TModel self, Expression<Func<TModel, IMvvmCommand>> getter, Action<TModel, IMvvmCommand> setter)
            where TModel : VwModel
        {
            Check.That<PreCondition>().WithId("261210174304").IsNotNull(self)
                .WithId("261210174305").IsNotNull(getter)
                .WithId("261210174306").IsNotNull(setter);

            if (getter.Compile()(self) != null)
            {
                return;
            }

            var command = new MvvmCommand(self, ReflectionHelper.PropertyName(self, getter));
            setter(self, command);
            self.m_commands.Add(command);
        }

        #endregion


        #region Implementation

        // The view model goes first: naming an ObservablePropertyEx already sets (and pulses) its Label.
        private void _Register(IObservableProperty observable, string name)
        {
            observable.ViewModel.TryInitialize(this);
            observable.Name.TryInitialize(name);
            m_observables.Add(observable);
        }

        #endregion
    }
}
