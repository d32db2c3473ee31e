/*
 * Holds one value of type T that raises change notifications, and can instead be computed from
 * other properties. Every write goes through _SetValue, which compares the old and new values.
 * Only a real change stores the value and calls Pulse, which reports the property name to its view
 * model and then raises Changed. The nested evaluators subscribe to the Changed events of their
 * trigger properties and recompute their target on each event, so one change can cascade through
 * chains of computed properties. The view model and the name are each set once, and Pulse reads
 * both.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using UtilsLite.Extensions;
using UtilsLite.Diagnostics;
using UtilsLite.Reflection;


namespace UtilsLite.Patterns.Mvvm {
  public class ObservableProperty<T> : DiagnosableObject, IObservableProperty, IComputableProperty<T>, IPulsable {

    private readonly SettableOnce<VwModel> m_viewModel = new SettableOnce<VwModel>();
    private readonly SettableOnce<string> m_name = new SettableOnce<string>();

    public event EventHandler Changed;
    /// <summary>
    /// Optional custom equality. When it is null, Object.Equals decides whether a write counts as a
    /// change.
    /// </summary>
    private Func<T, T, bool> m_equalityComparer;

    private T m_value;
    private IComputablePropertyEvaluator<T> m_evaluator;


    /// <summary>
    /// Returns whether the value actually changed. For example, with a stored 5, writing 5 returns
    /// false and does not pulse, while writing 6 stores it and pulses when pulse is true. It is
    /// virtual so derived types can react to real changes.
    /// </summary>
    protected virtual bool _SetValue(T value, bool pulse) {
      var equal = m_equalityComparer != null ?
        m_equalityComparer.Invoke(m_value, value) :
        Object.Equals(m_value, value);

      if (equal) {
        return false;
      }

      m_value = value;
      if (pulse) {
        Pulse();
      }
      return true;
    }


    protected bool _SetValue(T value) {
      return _SetValue(value, true);
    }

    protected internal void SetValueWithoutPulse(T value) {
      _SetValue(value, false);
    }


    /// <summary>
    /// The view model is notified before Changed subscribers, so dependent evaluators recompute
    /// after it. An exception is passed to ExceptionManager and then rethrown, so the caller still
    /// sees it.
    /// </summary>
    protected internal void Pulse() {
      try {

        m_viewModel.Value.NotifyPropertyChanged(m_name.Value);
        Changed?.Invoke(this, EventArgs.Empty);

      } catch (Exception e) {
        ExceptionManager.Manage(e);
        throw;
      }
    }


    public T Value {

      get { return m_value; }
      set {

        // A computed property takes its value only from its evaluator, so outside writes are
        // silently dropped. Evaluators write through _SetValue, which skips this check.
        if (IsComputed) {
          return;
        }
        _SetValue(value);
      }
    }

    [SkipDump]
    public bool IsComputed {
      get { return m_evaluator != null; }

    }


    [SkipDump]
    public SettableOnce<VwModel> ViewModel {
      get { return m_viewModel; }
    }


    public SettableOnce<string> Name {
      get { return m_name; }
    }


    /// <summary>
    /// Untyped access for code that holds only the interface. The setter casts to T, so a value of
    /// another type throws InvalidCastException, and the computed guard still applies.
    /// </summary>
    object IObservableProperty.Value {

      get { return this.Value; }
      set { Value = (T)value; }
    }


    IComputablePropertyEvaluator<T> IComputableProperty<T>.Evaluator {
      get { return m_evaluator; }
      set { m_evaluator = value; }

    }

    void IComputableProperty<T>.SetValue(T value) {
      _SetValue(value);
    }


    void IComputableProperty.Evaluate() {
      var evaluator = (this as IComputableProperty<T>).Evaluator;
      evaluator?.Evaluate();
    }

    bool IComputableProperty.IsComputed() {
      var evaluator = (this as IComputableProperty<T>).Evaluator;
      return evaluator != null;
    }

    void IPulsable.Pulse() {
      Pulse();
    }


    #region PublicMethods

    /// <summary>
    /// Returns this for chaining. The comparer receives the stored value first and the new value
    /// second.
    /// </summary>
    public ObservableProperty<T> WithEqualityComparer(Func<T, T, bool> value) {
      m_equalityComparer = value;
      return this;
    }

    #endregion PublicMethods


    #region Operators

    /// <summary>
    /// A null property converts to default(T), for example false for bool, which lets expressions
    /// such as Error &amp;&amp; IsDirty read values directly.
    /// </summary>
    public static implicit operator T(ObservableProperty<T> source) {
      if (source == null) {
        return default(T);
      }

      return source.Value;
    }

    #endregion Operators


    #region Overrides

    /// <summary>
    /// Formats as name=value, for example "Age=30", with NULL written when the value is a null
    /// reference.
    /// </summary>
    public override string ToString() {
      var sb = new StringBuilder();
      sb.Append(Name.Value);
      sb.Append("=");
      if (Value.IsNullReference()) {
        sb.Append("NULL");
      } else {
        sb.Append(Value);
      }
      return sb.ToString();
    }

    #endregion Overrides


    #region Inner Classes

    /// <summary>
    /// Recomputes the target from a parameterless function whenever any trigger raises Changed. At
    /// least one trigger is required.
    /// </summary>
    public class ComputablePropertyEvaluator : IComputablePropertyEvaluator<T> {
      private readonly ObservableProperty<T> m_target;
      private readonly Func<T> m_evalFunc;

      public ComputablePropertyEvaluator(ObservableProperty<T> target, IEnumerable<IObservableProperty> triggers, Func<T> evalFunc) {
        Check.That<PreCondition>().WithId("170405095708").IsNotNull(target)
          .WithId("170405100159").IsNotNullOrEmpty(triggers)
          .WithId("170405095724").IsNotNull(evalFunc);

        m_target = target;
        m_evalFunc = evalFunc;

        foreach (var trigger in triggers) {
          trigger.Changed += _Handle_Trigger_Changed;
        }

      }



      public ComputablePropertyEvaluator(ObservableProperty<T> target, IObservableProperty trigger, Func<T> evalFunc)
      : this(target, trigger.Enumerate(), evalFunc) { }

      private void _Handle_Trigger_Changed(object sender, EventArgs e) {
        Evaluate();
      }

      /// <summary>
      /// Writes through _SetValue rather than Value, which is how a computed property gets updated
      /// despite the setter's guard. An unchanged result causes no pulse.
      /// </summary>
      public void Evaluate() {
        var value = m_evalFunc.Invoke();
        m_target._SetValue(value);
      }


    }
    public class ComputablePropertyEvaluatorBuilder {
      private readonly ObservableProperty<T> m_observable;
      private readonly List<IObservableProperty> m_triggers = new List<IObservableProperty>();

      public ComputablePropertyEvaluatorBuilder(ObservableProperty<T> observable) {
        Check.That<PreCondition>().WithId("170406143820").IsNotNull(observable);

        m_observable = observable;
      }


      public ComputablePropertyEvaluatorBuilder DependsOn(IObservableProperty observable) {
        Check.That<PreCondition>().WithId("170406143811").IsNotNull(observable);

        // Duplicates are skipped, so one trigger change causes only one recomputation.
        if (m_triggers.Contains(observable) == false) {
          m_triggers.Add(observable);
        }
        return this;
      }


      /// <summary>
      /// Installs the evaluator and evaluates at once, so the target holds a computed value right
      /// away instead of waiting for the first trigger change.
      /// </summary>
      public void Apply(Func<T> evalFunc) {
        var evaluator = new ComputablePropertyEvaluator(m_observable, m_triggers, evalFunc);
        (m_observable as IComputableProperty<T>).Evaluator = evaluator;
        evaluator.Evaluate();
      }
    }




    /// <summary>
    /// Model-aware variant in which the function receives the view model. Triggers may be null, and
    /// then the target changes only on explicit Evaluate calls.
    /// </summary>
    public class ComputablePropertyEvaluator<TModel> : IComputablePropertyEvaluator<T>

    where TModel : VwModel {
      private readonly TModel m_model;
      private readonly ObservableProperty<T> m_target;
      private readonly Func<TModel, T> m_evalFunc;


      public ComputablePropertyEvaluator(TModel model, ObservableProperty<T> target, IEnumerable<IObservableProperty> triggers, Func<TModel, T> evalFunc) {

        Check.That<PreCondition>().WithId("170403094644").IsNotNull(model)
          .WithId("170403094654").IsNotNull(target)
          .WithId("170403094714").IsNotNull(evalFunc);

        m_model = model;
        m_target = target;
        m_evalFunc = evalFunc;


        if (triggers != null) {
          foreach (var trigger in triggers) {
            trigger.Changed += _Handle_ObservableProperty_Changed;
          }
        }
      }

      private void _Handle_ObservableProperty_Changed(object sender, EventArgs e) {
        Evaluate();
      }

      public void Evaluate() {
        var value = m_evalFunc(m_model);

        (m_target as IComputableProperty<T>).SetValue(value);
      }
    }
    public class ComputablePropertyEvaluatorBuilder<TModel>
      where TModel : VwModel {
      private readonly TModel m_model;
      private readonly ObservableProperty<T> m_target;
      private readonly List<IObservableProperty> m_triggers = new List<IObservableProperty>();


      public ComputablePropertyEvaluatorBuilder(TModel model, Func<TModel, ObservableProperty<T>> propGetter) {
        Check.That<PreCondition>().WithId("170403091152").IsNotNull(model)
          .WithId("170403091208").IsNotNull(propGetter);

        m_model = model;
        m_target = propGetter(model);
      }

      public ComputablePropertyEvaluatorBuilder(TModel model, IMvvmCommandBase command) {
        Check.That<PreCondition>().WithId("170403091152").IsNotNull(model)
          .WithId("170403091208").IsNotNull(command);

        m_model = model;
        // The cast through object succeeds only when command.Enabled is at runtime an
        // ObservableProperty<T>; otherwise it throws InvalidCastException.
        m_target = (ObservableProperty<T>)(object)command.Enabled;
      }

      public ComputablePropertyEvaluatorBuilder<TModel> DependsOn(Func<TModel, IObservableProperty> propGetter) {
        Check.That<PreCondition>().WithId("170403091217").IsNotNull(propGetter);

        var observable = propGetter(m_model);
        if (m_triggers.Contains(observable) == false) {
          m_triggers.Add(observable);
        }
        return this;
      }

      public ComputablePropertyEvaluatorBuilder<TModel> DependsOn(IObservableProperty observable) {
        Check.That<PreCondition>().WithId("170403120946").IsNotNull(observable);

        if (m_triggers.Contains(observable) == false) {
          m_triggers.Add(observable);
        }
        return this;
      }


      /// <summary>
      /// Unlike the parameterless builder, this does not evaluate. It returns the evaluator so the
      /// caller decides when the first Evaluate happens.
      /// </summary>
      public IComputablePropertyEvaluator<T> Apply(Func<TModel, T> evalFunc) {
        Check.That<PreCondition>().WithId("170403091415").IsNotNull(evalFunc);

        var evaluator = new ComputablePropertyEvaluator<TModel>(m_model, m_target, m_triggers, evalFunc);
        (m_target as IComputableProperty<T>).Evaluator = evaluator;
        return evaluator;
      }


    }




    #endregion
  }
}
