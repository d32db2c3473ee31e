namespace UtilsLite.Extensions
{
    public static class NullableEx
    {
        /// <summary>The value, or default(T) when there is none.</summary>
        public static T ValueOrDefault<T>(this T? self) where T : struct
        {
            return self.GetValueOrDefault();
        }
    }
}
