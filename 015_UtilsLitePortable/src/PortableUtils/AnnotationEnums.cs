// The two enums Annotations.cs refers to but does not declare (the file stops before them).
namespace JetBrains.Annotations
{
  /// <summary>
  /// The kind of condition an <see cref="AssertionConditionAttribute"/> parameter holds.
  /// </summary>
  enum AssertionConditionType
  {
  }

  /// <summary>
  /// How a symbol marked with <see cref="UsedImplicitlyAttribute"/> is used.
  /// </summary>
  enum ImplicitUseFlags
  {
    Default
  }
}
