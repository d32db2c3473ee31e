/*
 * Links one model source to UI callbacks: either an observable property, or a command whose
 * Enabled value is used. ToUIElement pushes the current value out through one callback.
 * ToModelProperty hands the typed property to the other callback so the UI's value can be written
 * back. A missing callback makes its direction a no-op.
 */
using System;

using UtilsLite;
using UtilsLite.Extensions;
using UtilsLite.Diagnostics;
using UtilsLite.Reflection;

namespace UtilsLite.Patterns.Mvvm   {
  public class UIBinding<TProp> : IUIBinding {

    private readonly IObservableProperty m_observableProperty;
    private readonly IMvvmCommand m_command;
    private readonly Action<TProp> m_toUIElement;
    private readonly Action<ObservableProperty<TProp>> m_fromUIElement;


    public UIBinding(IObservableProperty observableProperty, Action<TProp> toUIElement, Action<ObservableProperty<TProp>> fromUIElement) {
      Check.That<PreCondition>().WithId("170402151807").IsNotNull(observableProperty);

      m_observableProperty = observableProperty;

      m_toUIElement = toUIElement;
      m_fromUIElement = fromUIElement;
    }


    public UIBinding(IMvvmCommand command, Action<TProp> toUIElement, Action<ObservableProperty<TProp>> fromUIElement) {
      Check.That<PreCondition>().WithId("170402151807").IsNotNull(command);

      m_command = command;

      m_toUIElement = toUIElement;
      m_fromUIElement = fromUIElement;
    }



    public void ToUIElement() {
      if (m_toUIElement == null) {
        return;
      }

      if (m_observableProperty != null) {
        var value = m_observableProperty.Value;
        // The cast throws InvalidCastException when the stored value is not a TProp.
        m_toUIElement((TProp)value);
      } else if (m_command != null) {
        var value = m_command.Enabled.Value;
        // Unboxing through object requires TProp to be exactly the type of Enabled's value.
        m_toUIElement((TProp)(object)value);
      }
    }


    public void ToModelProperty() {
      if (m_fromUIElement == null) {
        return;
      }

      // A command binding has no model property to write, so this direction does nothing for it.
      if (m_observableProperty != null) {
        m_fromUIElement((ObservableProperty<TProp>)m_observableProperty);
      }
    }


    /// <summary>
    /// Falls back to the command's name when the binding was built from a command.
    /// </summary>
    public string PropertyName {
      get {
        if (m_observableProperty != null) {
          return m_observableProperty.Name;
        }

        return m_command.Name;
      }
    }
  }

}
