using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

using UtilsLite.Diagnostics;

namespace UtilsLite.Messaging
{
    /// <summary>
    /// The message types known by name (the name a message carries on the wire).
    /// </summary>
    public static class MessageTypeRegistry
    {
        private static readonly object ms_lock = new object();
        private static readonly Dictionary<string, Type> ms_types = new Dictionary<string, Type>();

        /// <summary>
        /// Registers the types of the assembly that pass <paramref name="filter"/>, each under the name <paramref name="nameOf"/> gives.
        /// A name registered again keeps its last type.
        /// </summary>
        public static void RegisterAssembly(Assembly assembly, Func<Type, string> nameOf, Func<Type, bool> filter)
        {
            Check.That<PreCondition>().WithId("261210174801").IsNotNull(assembly)
                .WithId("261210174802").IsNotNull(nameOf)
                .WithId("261210174803").IsNotNull(filter);

            var types = assembly.GetTypes().Where(filter).ToList();
            lock (ms_lock)
            {
                foreach (var type in types)
                {
                    ms_types[nameOf(type)] = type;
                }
            }
        }

        /// <summary>
        /// The type registered under <paramref name="name"/>, if any.
        /// </summary>
        public static bool TryGetType(string name, out Type type)
        {
            lock (ms_lock)
            {
                return ms_types.TryGetValue(name ?? string.Empty, out type);
            }
        }
    }
}
