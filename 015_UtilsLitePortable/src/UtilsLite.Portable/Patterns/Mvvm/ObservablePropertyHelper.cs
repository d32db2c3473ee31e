/*
 * Extension methods for ObservableProperty: null-tolerant checks that treat a missing property
 * like a missing value, the Compute entry point for computed properties, and shortcuts for
 * booleans, strings and user messages. The shortcuts write through the Value setter, so they are
 * ignored on computed properties and pulse only on real changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UtilsLite.Extensions;
using UtilsLite.Diagnostics;

namespace UtilsLite.Patterns.Mvvm {
  public static class ObservablePropertyHelper {

    #region String


    /// <summary>
    /// A null property counts as blank. The trim flag is passed to the string check, and the
    /// parameterless overload trims.
    /// </summary>
    public static bool IsNullOrBlank(this ObservableProperty<string> self, bool trim) {
      if (self == null) {
        return true;
      }

      return self.Value.IsNullOrBlank(trim);
    }

    public static bool IsNullOrBlank(this ObservableProperty<string> self) {
      return IsNullOrBlank(self, true);
    }


    public static bool IsNotNullOrBlank(this ObservableProperty<string> self, bool trim) {
      return IsNullOrBlank(self, trim).Not();
    }

    public static bool IsNotNullOrBlank(this ObservableProperty<string> self) {
      return IsNotNullOrBlank(self, true);
    }
    #endregion String



    #region Enumerable

    /// <summary>
    /// Returns true for a null property as well as for a null or empty sequence.
    /// </summary>
    public static bool IsNullOrEmpty<T>(this ObservableProperty<IEnumerable<T>> self) {
      if (self == null) {
        return true;
      }

      return self.Value.IsNullOrEmpty();
    }
    #endregion Enumerable

    #region Object

    /// <summary>
    /// Restricted to reference types, so IsNullReference checks the stored reference.
    /// </summary>
    public static bool IsNull<T>(this ObservableProperty<T> self)
      where T : class {
      if (self == null) {
        return true;
      }

      return self.Value.IsNullReference();
    }

    public static bool IsNotNull<T>(this ObservableProperty<T> self)
      where T : class {
      return IsNull(self).Not();
    }

    #endregion Object


    #region Enumerable

    public static bool Any<T>(this ObservableProperty<IEnumerable<T>> self) {
      if (self == null) {
        return true;
      }

      return self.Value.IsNullOrEmpty().Not();
    }
    #endregion Enumerable




    #region Evaluator

    /// <summary>
    /// Starts a chain such as x.Compute().DependsOn(a).DependsOn(b).Apply(() =&gt; ...), which
    /// evaluates once at Apply and again whenever a or b changes.
    /// </summary>
    public static ObservableProperty<T>.ComputablePropertyEvaluatorBuilder Compute<T>(this ObservableProperty<T> self) {
      Check.That<PreCondition>().WithId("170406143801").IsNotNull(self);

      return new ObservableProperty<T>.ComputablePropertyEvaluatorBuilder(self);
    }
    #endregion Evaluator



    #region My

    #region Boolean

    /// <summary>
    /// Reads and writes through Value, so the toggle is dropped on a computed property. Returns the
    /// property for chaining.
    /// </summary>
    public static ObservableProperty<bool> Toggle(this ObservableProperty<bool> self) {
      Check.That<PreCondition>()
        .WithId("170408121328").IsNotNull(self);

      self.Value = !self.Value;
      return self;
    }
    #endregion Boolean

    #region String

    /// <summary>
    /// Writes only when the value is null, so an existing value, even an empty one, causes no
    /// pulse.
    /// </summary>
    public static void SetEmptyIfNull(this ObservableProperty<string> self) {
      if (self.Value == null) {
        self.Value = string.Empty;
      }

    }


    #endregion String

    #region UserMessage

    /// <summary>
    /// Each overload assigns a new UserMessage built from the text and the optional icon and style.
    /// </summary>
    public static void Show(this ObservableProperty<UserMessage> self, string message) {
      Check.That<PreCondition>().WithId("170414152053").IsNotNull(self);

      self.Value = new UserMessage(message);
    }

    public static void Show(this ObservableProperty<UserMessage> self, string message, UserMessage.eIcon icon) {
      Check.That<PreCondition>().WithId("170414152008").IsNotNull(self);

      self.Value = new UserMessage(message).WithIcon(icon);
    }


    public static void Show(this ObservableProperty<UserMessage> self, string message, UserMessage.eIcon icon, UserMessage.eStyle style) {
      Check.That<PreCondition>().WithId("170414152022").IsNotNull(self);
      self.Value = new UserMessage(message).WithIcon(icon).WithStyle(style);
    }

    #endregion UserMessage


    #endregion My

  }
}
