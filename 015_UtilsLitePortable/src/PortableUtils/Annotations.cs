using System;
using System.Collections.Generic;

namespace JetBrains.Annotations
{
  /// <summary>
  /// Indicates that the marked method builds a string from a format pattern and its arguments.
  /// </summary>
  [AttributeUsage(
    AttributeTargets.Constructor | AttributeTargets.Method,
    AllowMultiple = false, Inherited = true)]
  sealed class StringFormatMethodAttribute : Attribute
  {
    /// <param name="formatParameterName">
    /// Specifies which parameter of an annotated method should be treated as Format-String
    /// </param>
    public StringFormatMethodAttribute(string formatParameterName)
    {
      _formatParameterName = formatParameterName;
    }

    readonly string _formatParameterName;

    /// <summary>
    /// Gets format parameter name
    /// </summary>
    public string FormatParameterName { get { return _formatParameterName; } }
  }

  /// <summary>
  /// Indicates that the marked parameter holds the name of a parameter of the invoking method.
  /// </summary>
  [AttributeUsage(
    AttributeTargets.Parameter,
    AllowMultiple = false, Inherited = true)]
  sealed class InvokerParameterNameAttribute : Attribute
  {
  }

  /// <summary>
  /// Indicates that the marked method asserts something.
  /// </summary>
  /// <remarks>
  /// Allows specifying condition parameter name, 
  /// all subsequent analysis will be performed as if passed expression was executed at the beginning of the body of the method.
  /// </remarks>
  [AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
  sealed class AssertionMethodAttribute : Attribute
  {
  }

  /// <summary>
  /// Use this annotation to specify condition type and parameter name. 
  /// Usually used for derived attributes.
  /// </summary>
  [AttributeUsage(AttributeTargets.Parameter, AllowMultiple = false, Inherited = true)]
  sealed class AssertionConditionAttribute : Attribute
  {
    readonly AssertionConditionType _conditionType;

    /// <summary>Specifies condition type</summary>
    public AssertionConditionType ConditionType { get { return _conditionType; } }

    /// <param name="conditionType">
    /// Specifies condition type
    /// </param>
    public AssertionConditionAttribute(AssertionConditionType conditionType)
    {
      _conditionType = conditionType;
    }
  }

  /// <summary>
  /// Indicates that the marked method unconditionally terminates control flow execution.
  /// For example, it could unconditionally throw exception.
  /// </summary>
  [AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
  sealed class TerminatesProgramAttribute : Attribute
  {
  }

  /// <summary>
  /// Indicates that the value of the marked element could be <c>null</c> sometimes, so the check for <c>null</c> is necessary before its usage
  /// </summary>
  /// <example><code>
  /// [CanBeNull] public object Test() { return null; }
  /// public void UseTest() {
  ///   var p = Test();
  ///   if (p != null) {
  ///   }
  /// }
  /// </code></example>
  [AttributeUsage(
    AttributeTargets.Method | AttributeTargets.Parameter | AttributeTargets.Property |
    AttributeTargets.Delegate | AttributeTargets.Field,
    AllowMultiple = false, Inherited = true)]
  sealed class CanBeNullAttribute : Attribute
  {
  }

  /// <summary>
  /// Indicates that the value of the marked element could never be <c>null</c>
  /// </summary>
  /// <example><code>
  /// [NotNull] public object Foo() {
  ///   return null; // Warning: Possible 'null' assignment
  /// }
  /// </code></example>
  [AttributeUsage(
    AttributeTargets.Method | AttributeTargets.Parameter | AttributeTargets.Property |
    AttributeTargets.Delegate | AttributeTargets.Field,
    AllowMultiple = false, Inherited = true)]
  public sealed class NotNullAttribute : Attribute
  {
  }

  /// <summary>
  /// Indicates that the marked reference should not being used with equality operators.
  /// </summary>
  /// <example><code>
  /// [CannotApplyEqualityOperator]
  /// public class Foo { .. .}
  /// public void Bar(object o1, object o2) {
  ///   if (o1 == o2) {
  ///      // Warning: reference types cannot be compared by equality operators
  ///   }
  /// }
  /// </code></example>
  [AttributeUsage(
    AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Interface,
    AllowMultiple = false, Inherited = true)]
  sealed class CannotApplyEqualityOperatorAttribute : Attribute
  {
  }

  /// <summary>
  /// Indicates that the targets of the marked attribute type are required to derive from the given base types.
  /// </summary>
  [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
  [BaseTypeRequired(typeof(Attribute))]
  sealed class BaseTypeRequiredAttribute : Attribute
  {
    readonly Type[] _baseTypes;

    /// <param name="baseType">
    /// Specifies constraint base type, which one needs to treat as actual base type constraint (item list)
    /// </param>
    public BaseTypeRequiredAttribute(Type baseType) : this(new[] { baseType })
    {}

    /// <param name="baseTypes">
    /// Specifies constraint base type, which one need to treat as actual base type constraint (collection)
    /// </param>
    public BaseTypeRequiredAttribute(params Type[] baseTypes)
    {
      _baseTypes = baseTypes;
    }

    /// <summary>Enumerates base type constraints</summary>
    public IEnumerable<Type> BaseTypes { get { return _baseTypes; } }
  }

  /// <summary>
  /// Indicates that the marked symbol is used implicitly (with JavaScript or CSS, for example).
  /// </summary>
  /// <remarks>
  /// If only declaration is used clients declaration expected to be annotated with JetBrains.Annotations.UsedImplicitlyAttribute
  /// </remarks>
  [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = false)]
  class UsedImplicitlyAttribute : Attribute
  {
    private readonly ImplicitUseFlags _flags;

    /// <summary>Specifies how the attributed entity is used implicitly</summary>
    [UsedImplicitly]
    public ImplicitUseFlags Flags { get { return _flags; } }

    public UsedImplicitlyAttribute() : this(ImplicitUseFlags.Default)
    {
    }

    public UsedImplicitlyAttribute(ImplicitUseFlags flags)
    {
      _flags = flags;
    }
  }

  /// <summary>
  /// Apply on a attribute type to indicate that it can be used implicitly from something else
  /// </summary>
  /// <remarks>
  /// Optionally takes a flags attribute to further specify the cosumption.
  /// 
  /// Consider applying on your custom MeansImplicitUseAttribute-based attributes
  /// </remarks>
  [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
  class MeansImplicitUseAttribute : Attribute
  {
    private readonly ImplicitUseFlags _flags;

    /// <summary>Specifies how the attributed entity is used implicitly</summary>
    [UsedImplicitly]
    public ImplicitUseFlags Flags { get { return _flags; } }

    [UsedImplicitly]
    public MeansImplicitUseAttribute() : this(ImplicitUseFlags.Default)
    {
    }

    [UsedImplicitly]
    public MeansImplicitUseAttribute(ImplicitUseFlags flags)
    {
      _flags = flags;
    }
  }
}
