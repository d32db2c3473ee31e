namespace UtilsLite
{
    using System;

    /// <summary>Leaves the property out of <c>Dump()</c>.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class SkipDumpAttribute : Attribute
    {
    }
}
