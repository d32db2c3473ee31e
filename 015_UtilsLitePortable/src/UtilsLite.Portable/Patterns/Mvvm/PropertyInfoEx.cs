/*
 * Reflection checks on a property's declared type: whether it is or implements IMvvmCommandBase,
 * and whether it implements IObservableProperty.
 */
using System.Reflection;
using System.Runtime.CompilerServices;

using UtilsLite.Extensions;
using UtilsLite.Diagnostics;

namespace UtilsLite.Patterns.Mvvm {
  internal static class PropertyInfoHelper {

    internal static bool IsMvvmCommand(this PropertyInfo self) {

      Check.That<PreCondition>().WithId("170403131849").IsNotNull(self);

      var type = self.PropertyType;

      // Matches a property declared with the interface type itself, as well as one whose type
      // implements it.
      if (type == typeof(IMvvmCommandBase) || type.ImplementsInterface<IMvvmCommandBase>()) {
        return true;
      }
      return false;
    }


    internal static bool IsObservableProperty(this PropertyInfo self) {
      Check.That<PreCondition>().WithId("170403132114").IsNotNull(self);

      if (self.PropertyType.ImplementsInterface<IObservableProperty>()) {
        return true;
      }
      return false;
    }
  }
}
