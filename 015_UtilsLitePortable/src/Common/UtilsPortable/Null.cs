namespace UtilsLite
{
    /// <summary>Alternative to Option type without the inconvenience of having to wrap objects.</summary>
    public sealed class Null
    {
        private static readonly Null ms_instance = new Null();
        internal Null() { }
        public static Null Instance { get { return ms_instance; } }
        public static T OfType<T>() { return default(T); }
    }
}
