namespace UtilsLite.Extensions
{
    using System.Linq;
    using System.Reflection;

    public static class ObjectEx
    {
        public static bool IsNullReference<T>(this T self)
        {
            return self == null;
        }

        /// <summary>A typed copy through the object's own <see cref="ICloneable.Clone"/>.</summary>
        public static T CloneMe<T>(this T self) where T : ICloneable
        {
            return (T)self.Clone();
        }

        /// <summary>"{ Name = value, ... }" of the public readable properties, skipping those marked [SkipDump].</summary>
        public static string Dump(this object self)
        {
            if (self == null)
                return "null";

            var properties = self.GetType()
                                 .GetProperties(BindingFlags.Public | BindingFlags.Instance)
                                 .Where(x => x.CanRead && x.GetIndexParameters().Length == 0 && !x.IsDefined(typeof(SkipDumpAttribute), true))
                                 .Select(x => x.Name + " = " + x.GetValue(self));
            return "{ " + string.Join(", ", properties) + " }";
        }
    }
}
