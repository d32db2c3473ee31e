/*
 * Wraps a value with child properties for dirty state, error state, visibility, enabled state and
 * a label. Setting the parent's view model passes it to every child, and setting the parent's name
 * names each child after it, for example "Email.IsDirty". Error is computed from ErrorText, and
 * ErrorAndDirty from Error and IsDirty, so setting ErrorText ripples through both. Every real
 * change of the main value marks the property dirty.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

using UtilsLite.Extensions;

namespace UtilsLite.Patterns.Mvvm {
  public class ObservablePropertyEx<T> : ObservableProperty<T>, IObservablePropertyEx {
    private readonly ObservableProperty<bool> m_isVisible = new ObservableProperty<bool>();
    private readonly ObservableProperty<bool> m_isEnabled = new ObservableProperty<bool>();
    private readonly ObservableProperty<bool> m_isDirty = new ObservableProperty<bool>();

    private readonly ObservableProperty<bool> m_error = new ObservableProperty<bool>();
    private readonly ObservableProperty<bool> m_errorAndDirty = new ObservableProperty<bool>();
    private readonly ObservableProperty<string> m_errorText = new ObservableProperty<string>();

    private readonly ObservableProperty<string> m_prompt = new ObservableProperty<string>();



    public ObservablePropertyEx() {
      // Children receive the view model before IsVisible and IsEnabled are set to true, so those
      // writes pulse to an attached view model.
      ViewModel.Changed += (s, e) => {

        IsDirty.ViewModel.TryInitialize(ViewModel);
        ErrorText.ViewModel.TryInitialize(ViewModel);
        Error.ViewModel.TryInitialize(ViewModel);
        ErrorAndDirty.ViewModel.TryInitialize(ViewModel);
        IsVisible.ViewModel.TryInitialize(ViewModel);
        IsEnabled.ViewModel.TryInitialize(ViewModel);
        Label.ViewModel.TryInitialize(ViewModel);

        this.IsVisible.Value = true;
        this.IsEnabled.Value = true;
      };

      Name.Changed += (s, e) => {
        IsDirty.Name.TryInitialize(((string)Name) + ".IsDirty");
        ErrorText.Name.TryInitialize(((string)Name) + ".ErrorText");
        Error.Name.TryInitialize(((string)Name) + ".Error");
        ErrorAndDirty.Name.TryInitialize(((string)Name) + ".ErrorAndDirty");
        IsVisible.Name.TryInitialize(((string)Name) + ".IsVisible");
        IsEnabled.Name.TryInitialize(((string)Name) + ".IsEnabled");
        Label.Name.TryInitialize(((string)Name) + ".Label");

        Label.Value = Name.Value;
      };

      // Apply evaluates at once. ErrorText is still null, so the result is false, which equals the
      // default, and no pulse happens before a view model exists.
      Error.Compute()
        .DependsOn(ErrorText)
        .Apply(() => {
          return ErrorText.IsNotNullOrBlank();
        });

      ErrorAndDirty.Compute()
        .DependsOn(Error)
        .DependsOn(IsDirty)
        .Apply(() => {
          return Error && IsDirty;
        });

    }


    /// <summary>
    /// This also runs for SetValueWithoutPulse, so a silent write still marks the property dirty,
    /// and that IsDirty write pulses when it flips.
    /// </summary>
    protected override bool _SetValue(T value, bool pulse) {
      var changed = base._SetValue(value, pulse);
      if (changed) {
        IsDirty.Value = true;
      }
      return changed;
    }


    public ObservableProperty<bool> IsDirty {
      get { return m_isDirty; }
    }


    public ObservableProperty<string> ErrorText {
      get { return m_errorText; }
    }

    public ObservableProperty<bool> Error {
      get { return m_error; }
    }

    public ObservableProperty<bool> ErrorAndDirty {
      get { return m_errorAndDirty; }

    }

    public ObservableProperty<bool> IsVisible {
      get { return m_isVisible; }

    }

    public ObservableProperty<bool> IsEnabled {
      get { return m_isEnabled; }
    }

    public ObservableProperty<string> Label {
      get { return m_prompt; }
    }


    /// <summary>
    /// The silent path leaves ErrorAndDirty unrecomputed, because IsDirty raises no Changed.
    /// </summary>
    public void ResetDirty(bool withoutPulse = false) {

      if (withoutPulse) {
        m_isDirty.SetValueWithoutPulse(false);
      } else { 
      m_isDirty.Value = false;
      }

    }

    /// <summary>
    /// The pulsing path clears only ErrorText and lets the computed Error and ErrorAndDirty follow
    /// through their triggers. The silent path raises no events, so it clears all three directly.
    /// </summary>
    public void ResetError(bool withoutPulse) {

      if (withoutPulse) {
        m_error.SetValueWithoutPulse(false);
        m_errorAndDirty.SetValueWithoutPulse(false);
        m_errorText.SetValueWithoutPulse(null);
      } else { 
      m_errorText.Value = null;
      }

    }


    void IObservablePropertyEx.Pulse() {
      base.Pulse();
    }


    public void SetDirty() {
      m_isDirty.Value = true;
    }



    #region PublicProperties

    public IEnumerable<IObservableProperty> Children {
      get {
        yield return m_isVisible;
        yield return m_isEnabled;
        yield return m_isDirty;
        yield return m_error;
        yield return m_errorAndDirty;
        yield return m_errorText;
        yield return m_prompt;
      }
    }

    #endregion PublicProperties





    #region Overrides

    /// <summary>
    /// Adds the error only when Error is true: the base "name=value", then a space and "Error:
    /// text" wrapped in round brackets.
    /// </summary>
    public override string ToString() {
      var sb = new StringBuilder();


      var error = string.Empty;
      if (Error) {
        sb.Append("Error: ");
        sb.Append((string)ErrorText);
        error = sb.ToString().SurroundWith(eSurroundSimbol.RoundBrackets);
      }

      if (error.IsNullOrBlank()) {
        return base.ToString();
      }

      return base.ToString() + " " + error;

    }

    #endregion  Overrides

  }
}
