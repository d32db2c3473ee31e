using System;
using System.Linq;

using UtilsLite.Diagnostics;

namespace QuanoLin.Mobile.Infrastructure
{
    /// <summary>
    /// Finds the app's types by name (e.g. the next activity to start)
    /// </summary>
    public static class Reflection
    {
        public enum AssemblyName
        {
            /// <summary>the assembly of the Android app (activities, fragments, services)</summary>
            AndroidApp
        }

        public static Type FindType(string typeName, AssemblyName assemblyName)
        {
            Check.That<PreCondition>().WithId("261210184601").IsNotNullOrEmpty(typeName).WithId("261210184602").IsTrue(assemblyName == AssemblyName.AndroidApp);

            var type = typeof(Reflection).Assembly.GetTypes().FirstOrDefault(x => x.Name == typeName);

            Check.That<PostCondition>().WithId("261210184603").IsNotNull(type);

            return type;
        }
    }
}
