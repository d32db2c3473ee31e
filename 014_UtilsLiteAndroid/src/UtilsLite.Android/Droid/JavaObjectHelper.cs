namespace UtilsLite.Droid
{
    /// <summary>
    /// .NET objects carried where Android wants a Java object (the items of adapters), and back.
    /// </summary>
    public static class JavaObjectHelper
    {
        /// <summary>
        /// The .NET object carried by the Java object (or the Java object itself) if it is a <typeparamref name="T"/>; otherwise null.
        /// </summary>
        public static T UnwrapAs<T>(this Java.Lang.Object javaObject) where T : class
        {
            var wrapper = javaObject as Wrapper;
            if (wrapper != null)
            {
                return wrapper.Instance as T;
            }

            // Xamarin carries any other .NET object given to Java (an ArrayAdapter's item) in its internal Android.Runtime.JavaObject.
            if (javaObject != null && javaObject.GetType().FullName == "Android.Runtime.JavaObject")
            {
                return javaObject.GetType().GetProperty("Instance").GetValue(javaObject) as T;
            }

            return javaObject as T;
        }

        /// <summary>
        /// A Java object carrying the .NET object, shown by the object's ToString().
        /// </summary>
        internal static Java.Lang.Object Wrap(object instance)
        {
            return new Wrapper(instance);
        }

        private sealed class Wrapper : Java.Lang.Object
        {
            public Wrapper(object instance)
            {
                Instance = instance;
            }

            public object Instance { get; }

            public override string ToString()
            {
                return Instance == null ? string.Empty : Instance.ToString();
            }
        }
    }
}
