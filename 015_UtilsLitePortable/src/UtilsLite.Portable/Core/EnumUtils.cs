namespace UtilsLite
{
    /// <summary>Validity of enum values, as <c>EnumUtils.IsValid(x)</c> or <c>x.IsValid()</c>.</summary>
    public static class EnumUtils
    {
        /// <summary>True when the value is one of the enum's literals (a combination of them for a [Flags] enum).</summary>
        public static bool IsValid<TEnum>(this TEnum self) where TEnum : struct
        {
            return EnumHelper<TEnum>.Contains(self);
        }

        public static bool IsInvalid<TEnum>(this TEnum self) where TEnum : struct
        {
            return !IsValid(self);
        }
    }
}
