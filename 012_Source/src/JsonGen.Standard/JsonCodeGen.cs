/*
 * Generates C# source that parses and serializes JSON for a set of registered classes.
 * Registration reads each type's public instance properties by reflection. It follows property
 * types, array and list elements, and dictionary values recursively, records a warning for each
 * thing it drops, and stores a TypeInfo of PropInfo entries per type. GenerateCsharpCode then
 * writes a class into a caller-supplied line collection: a RegisterAll method, a Parse_ method
 * expanded from the Parse template, and a generated Serialize_ method for each type. Every type
 * should be registered before generating, because generation reads only what is already stored.
 */
using JsonGen.Properties;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Extensions;

namespace JsonGen
{
    /// <summary>
    /// Warnings:
    /// * READ-ONLY properties not supported
    /// * GENERIC properties not supported
    /// * STACKS and QUEUES and TUPLES not supported
    /// * packages 'Renralia.JsonParse' and 'Renralia.JsonSerialize' must be added manually [DO NOT TICK 'include prerelease']
    /// </summary>
    public class JsonCodeGen : DiagnosableObject
    {
        #region Inner Types

        /// <summary>
        /// Holds the JSON name to property mapping for one registered type. Each PropertyInfo is
        /// wrapped in a PropInfo so its collection shape is worked out once, at registration.
        /// </summary>
        public class TypeInfo
        {
            private readonly bool m_dataContract;
            /// <summary>
            /// Keys are JSON property names: the DataMember name when one is given, otherwise the
            /// CLR property name. Generated switch cases and WritePropertyName calls use these
            /// keys.
            /// </summary>
            private readonly Dictionary<string, PropInfo> m_propertyMap = new Dictionary<string, PropInfo>();

            public TypeInfo(bool dataContract, Dictionary<string, PropertyInfo> propertyMap)
            {
                m_dataContract = dataContract;
                foreach (var pair in propertyMap)
                {
                    // Add throws on a duplicate key, but the source map is already a dictionary,
                    // so keys arrive unique.
                    m_propertyMap.Add(pair.Key, new PropInfo(pair.Value));
                }
            }

            public IDictionary<string, PropInfo> Properties
            {
                get { return m_propertyMap.AsReadOnly(); }
            }
        }

        /// <summary>
        /// Classifies one property as a dictionary, an array or list, or neither. Parse and
        /// serialize generation pick their code shape from these flags.
        /// </summary>
        public class PropInfo
        {
            private readonly PropertyInfo m_propertyInfo;
            private readonly bool m_isArrayOrList;
            private readonly Type m_arrayElementType;
            private readonly bool m_isDictionary;
            private readonly Type m_dictionaryKeyType;
            private readonly Type m_dictionaryValueType;
            private readonly bool m_readOnly;


            /// <summary>
            /// Works out all flags once in the constructor. Properties that are neither dictionary
            /// nor array or list leave the element, key and value types null.
            /// </summary>
            public PropInfo(PropertyInfo propertyInfo)
            {
                m_propertyInfo = propertyInfo;

                var type = m_propertyInfo.PropertyType;
                if (type.IsGenericDictionary())
                {
                    m_isDictionary = true;
                    // A generic dictionary type has exactly two type arguments, so index 0 is the
                    // key type and index 1 is the value type.
                    var typeParams = type.GetGenericArguments();
                    m_dictionaryKeyType = typeParams[0];
                    m_dictionaryValueType = typeParams[1];
                }
                // Strings are never classified as arrays or lists, so they are written as single
                // values rather than character sequences.
                if (type != typeof (string))
                {
                    m_isArrayOrList = type.IsArray || type.IsGenericList();
                }
                if (m_isArrayOrList)
                {
                    if (type.IsArray)
                    {
                        m_arrayElementType = type.GetElementType();
                    }
                    else
                    {
                        // For a generic list the first type argument is the element type, for
                        // example int for List<int>.
                        var typeParams = type.GetGenericArguments();
                        m_arrayElementType = typeParams.First();
                    }
                }
                // GetSetMethod() with no arguments returns only a public setter. A property with a
                // private setter or no setter therefore counts as read-only. Read-only properties
                // are left out of the generated parse switches but are still serialized.
                m_readOnly = m_propertyInfo.GetSetMethod() == null;
            }

            public bool IsDictionary
            {
                get { return m_isDictionary; }
            }

            public bool IsArrayOrList
            {
                get { return m_isArrayOrList; }
            }

            public Type Type
            {
                get { return m_propertyInfo.PropertyType; }
            }

            public bool ReadOnly
            {
                get { return m_readOnly; }
            }

            public string Name
            {
                get { return m_propertyInfo.Name; }
            }

            public bool IsArray
            {
                get { return m_isArrayOrList && m_propertyInfo.PropertyType.IsArray; }
            }

            public bool IsList
            {
                // This checks the non-generic IList interface, which List<T> implements. Parse
                // generation tests IsArray first, so an array goes through the ToArray branch
                // before this flag matters.
                get { return m_isArrayOrList && m_propertyInfo.PropertyType.ImplementsInterface<System.Collections.IList>(); }
            }

            public Type ArrayElementType
            {
                get { return m_arrayElementType; }
            }

            public Type DictionaryKeyType
            {
                get { return m_dictionaryKeyType; }
            }

            public Type DictionaryValueType
            {
                get { return m_dictionaryValueType; }
            }

        }

        #endregion

        #region Vars

        /// <summary>
        /// Types whose registration has finished, mapped to their property info. GenerateCsharpCode
        /// emits code only for types in here.
        /// </summary>
        private readonly Dictionary<Type, TypeInfo> m_dict = new Dictionary<Type, TypeInfo>();
        /// <summary>
        /// Marks a type as soon as its registration starts, before its property types are followed.
        /// Without it, a cycle such as A having a B property and B having an A property would
        /// recurse forever.
        /// </summary>
        private readonly HashSet<Type> m_touchedTypes = new HashSet<Type>();
        /// <summary>
        /// Warnings per type. A HashSet is used so the same message recorded twice for one type is
        /// kept once.
        /// </summary>
        private readonly Dictionary<Type, HashSet<string>> m_warnings = new Dictionary<Type, HashSet<string>>();

        #endregion

        /// <summary>
        /// Scans an assembly for concrete public top-level classes. Nested classes report IsPublic
        /// as false, so they are reached only through the properties of other registered types.
        /// When dataContractOnly is set, classes without [DataContract] are skipped. A null
        /// predicate accepts every type.
        /// </summary>
        public void RegisterAssembly(Assembly assembly, bool dataContractOnly, Func<Type, bool> predicate)
        {
            Check.That<PreCondition>().WithId("191124085321").IsNotNull(assembly);
            var types = assembly.GetTypes().Where(x => !x.IsAbstract && x.IsClass && x.IsPublic);
            foreach (var type in types)
            {
                if (dataContractOnly && !type.GetCustomAttributes(typeof(DataContractAttribute), false).Any())
                    continue;
                if (predicate != null && !predicate(type))
                    continue;
                RegisterType(type);
            }
        }

        /// <summary>
        /// Registers one type and, recursively, every non-primitive, non-abstract type it refers to
        /// through properties, array or list elements, or dictionary values. Types that are already
        /// registered or in progress return at once.
        /// </summary>
        public void RegisterType(Type type)
        {
            Check.That<PreCondition>()
                .WithId("191124080047")
                .IsNotNull(type)
                .WithId("191124085537")
                .IsTrue(!type.IsAbstract);

            // Framework types under the System namespace are never registered. Their values are
            // left to the generated Parse<T> and Serialize_ calls.
            if (_FullName(type).StartsWith("System."))
                return;

            if (type.IsGenericType)
            {
                Logger.WriteWarning(_FullName(type) + " discarded");
                // Generic types are dropped with a warning under their own type key. They are not
                // added to m_touchedTypes, so registering the same type again repeats the log
                // line.
                m_warnings.GetValueOrAdd(type, () => new HashSet<string>()).Add("Generic type discarded");
                return;
            }

            if (m_touchedTypes.Contains(type))
                return;

            if (m_dict.ContainsKey(type))
                return;

            // Marked before any recursion so that cycles reaching this type stop at the
            // m_touchedTypes check.
            m_touchedTypes.Add(type);

            Logger.WriteDebug("Registering " + _FullName(type) + " ...");

            var dc = type.GetCustomAttributes(typeof(DataContractAttribute), false).Any();
            var propertyMap = new Dictionary<string, PropertyInfo>();

            // For a [DataContract] type, only properties with [DataMember] are mapped, under the
            // attribute's Name when it is set. Otherwise every included public property is mapped
            // under its own name. Two members that end up with the same JSON name make Add throw.
            if (dc)
            {
                var props = _Properties(type).Where(prop => prop.GetCustomAttributes(typeof(DataMemberAttribute), false).Any());
                foreach (var prop in props)
                {
                    var dma = prop.GetCustomAttributes(typeof(DataMemberAttribute), false).OfType<DataMemberAttribute>().First();
                    propertyMap.Add(dma.Name ?? prop.Name, prop);
                }
            }
            else
            {
                foreach (var prop in _Properties(type))
                {
                    propertyMap.Add(prop.Name, prop);
                }
            }

            // Follows the types this type refers to. Primitive types, primitive dictionary values
            // and primitive element types need no generated code and are skipped. Abstract targets
            // are skipped as well, because RegisterType rejects them.
            foreach (var prop in propertyMap.Values)
            {
                Type propType = prop.PropertyType;

                if (TypeHelper.IsPrimitiveType(propType))
                    continue;

                if (TypeHelper.IsGenericDictionary(propType))
                {
                    // Only the dictionary value type is followed. Key types are never registered,
                    // since generated serializers write keys through ToString().
                    Type valType = propType.GetGenericArguments()[1];
                    if (TypeHelper.IsPrimitiveType(valType))
                        continue;

                    if (!valType.IsAbstract)
                        RegisterType(valType);
                    continue;
                }

                if (propType.IsArray)
                {
                    Type elType = propType.GetElementType();
                    // An array type always has an element type, so a null here points to a broken
                    // assumption rather than a user error.
                    Check.That<Assertion>().WithId("191123173818").IsNotNull(elType);
                    if (TypeHelper.IsPrimitiveType(elType))
                        continue;

                    if (!elType.IsAbstract)
                        RegisterType(elType);
                    continue;
                }

                if (TypeHelper.IsGenericList(propType))
                {
                    Type listType = propType.GetGenericArguments().First();
                    if (TypeHelper.IsPrimitiveType(listType))
                        continue;

                    if (!listType.IsAbstract)
                        RegisterType(listType);
                    continue;
                }

                if (!propType.IsAbstract)
                    RegisterType(propType);
            }

            // Stored only after all referenced types have been handled, so the type is in m_dict
            // and usable by generation only once its own registration is finished.
            var typeInfo = new TypeInfo(dc, propertyMap);
            m_dict.Add(type, typeInfo);
        }

        /// <summary>
        /// Returns the public instance properties that can be mapped. As a side effect it records a
        /// warning for each generic property that is not a nullable primitive, a generic list or a
        /// generic dictionary. Those same properties are the ones _IncludeProperty filters out of
        /// the result.
        /// </summary>
        private IEnumerable<PropertyInfo> _Properties(Type type)
        {
            var all = type.GetProperties(BindingFlags.Instance | BindingFlags.Public);
            foreach (var p in all.Where(x => x.PropertyType.IsGenericType && !TypeHelper.IsNullablePrimitive(x.PropertyType) && !TypeHelper.IsGenericList(x.PropertyType) && !TypeHelper.IsGenericDictionary(x.PropertyType)))
            {
                m_warnings.GetValueOrAdd(type, () => new HashSet<string>()).Add("Generic property " + "\"" + p.Name + "\"" + " of type " + "\"" + _FullName(p.PropertyType) + "\"" + " discarded");
            }
            return all.Where(x => _IncludeProperty(x.PropertyType));
        }

        /// <summary>
        /// Allows non-generic types, nullable primitives, generic lists and generic dictionaries.
        /// For example, int? and List&lt;Foo&gt; pass, while a Tuple&lt;int,int&gt; property is
        /// excluded.
        /// </summary>
        private static bool _IncludeProperty(Type propType)
        {
            if (propType.IsGenericType && !TypeHelper.IsNullablePrimitive(propType) && !TypeHelper.IsGenericList(propType) && !TypeHelper.IsGenericDictionary(propType))
                return false;

            return true;
        }

        public void RegisterType<T>() where T : new()
        {
            Check.That<PreCondition>().WithId("191123170657").IsTrue(!typeof(T).IsAbstract);
            Type type = typeof(T);
            RegisterType(type);
        }

        /// <summary>
        /// Writes the generated source into output, one line per entry. It emits a RegisterAll
        /// method that registers Parse_ and Serialize_ for each type, followed by the parse and
        /// serialize code for each type. Types are ordered by full name so the same registrations
        /// always produce the same text. Only the file name is returned, not the code.
        /// </summary>
        public string GenerateCsharpCode(ICollection<string> output, string @namespace, string className = "JsonConvImpl")
        {

            var helper = new CsharpCodeHelper(output);

            helper.WriteLine("using Newtonsoft.Json;");
            // Newtonsoft.Json supplies JsonTextWriter and JsonToken in the generated code. System
            // supplies Convert.ToSingle, which the float parse branch emits.
            helper.WriteLine("using System;"); // for Convert.ToSingle
            helper.WriteLine("");

            using (helper.BeginNamespace(@namespace))
            {
                using (helper.BeginClass(className, true))
                {
                    using (helper.BeginScope("public static void RegisterAll()"))
                    {
                        foreach (var type in m_dict.OrderBy(x => x.Key.FullName))
                        {
                            var csharpType = _FullName(type.Key);
                            // Method names are built from the full name with dots turned into
                            // underscores. For example, nested type My.Outer+Inner becomes
                            // My.Outer.Inner, which gives Parse_My_Outer_Inner and
                            // Serialize_My_Outer_Inner.
                            var typeNameUnderscored = csharpType.Replace(".", "_");

                            #region JsonParserRegistry

                            helper.WriteLine("JsonParserRegistry.Register(" + "Parse_" + typeNameUnderscored + ");");

                            #endregion

                            #region JsonSerializerRegistry

                            helper.WriteLine("JsonSerializerRegistry.Register<" + csharpType + ">(" + "Serialize_" + typeNameUnderscored + ");");

                            #endregion
                        }
                    }

                    foreach (var type in m_dict.OrderBy(x => x.Key.FullName))
                    {
                        #region Parse

                        _GenerateCsharpCodeToParse(type.Key, type.Value, helper);

                        #endregion

                        #region Serialize

                        _GenerateCsharpCodeToSerialize(type.Key, type.Value, helper);

                        #endregion

                    }

                }
            }

            return className + ".cs";
        }

        /// <summary>
        /// Nested types have a '+' in their reflection FullName. Replacing it with '.' gives the
        /// name that C# source uses.
        /// </summary>
        private static string _FullName(Type type)
        {
            return type.FullName.Replace("+", ".");
        }

        /// <summary>
        /// Copies the Parse template line by line into the output. Lines holding %TYPE% get the
        /// type name substituted. The line holding the property-switch marker is replaced by up to
        /// two generated switch statements, one for primitive properties and one for complex ones.
        /// The emitted lines use the names reader, token, result, parser and currentProperty, which
        /// have to be in scope at that point in the template.
        /// </summary>
        private static void _GenerateCsharpCodeToParse(Type type, TypeInfo typeInfo, CsharpCodeHelper helper)
        {
            var reader = new StringReader(Templates.Parse);
            var line = reader.ReadLine();
            while (line != null)
            {
                var i = line;
                // The next line is read before the current one is processed, so the continue
                // statements below still move the loop forward.
                line = reader.ReadLine();

                if (i.Contains("%TYPE%"))
                {
                    i = i.Replace("%TYPE%", _FullName(type));
                    i = i.Replace("%TYPE_UNDERSCORED%", _FullName(type).Replace(".", "_"));
                    helper.Output.Add(i);
                    continue;
                }

                if (i.Contains("//--PROPERTY-SWITCH--//"))
                {

                    #region Primitive

                    // Read-only properties are left out because the generated code could not
                    // assign them. Each case label is the JSON key, while the assignment uses the
                    // CLR property name.
                    var pSwitch = typeInfo.Properties.Where(x => !x.Value.ReadOnly && x.Value.Type.IsPrimitiveType());
                    if (pSwitch.Any())
                    {
                        using (helper.Indent(4))
                        using (helper.BeginScope("switch (currentProperty)"))
                        {
                            foreach (var pair in pSwitch)
                            {
                                using (helper.BeginScope("case \"" + pair.Key + "\":"))
                                {
                                    var nullable = pair.Value.Type.IsNullablePrimitive();
                                    var propName = pair.Value.Name;
                                    var propType = pair.Value.Type;
                                    // In each case branch, the generated code advances the reader
                                    // and assigns only when the token is not JSON null. A null in
                                    // the JSON therefore leaves the property at whatever value
                                    // result already holds.
                                    if (propType == typeof(decimal) || propType == typeof(decimal?))
                                    {
                                        helper.WriteLine("var dec = reader.ReadAsDecimal();");
                                        helper.WriteLine("token = reader.TokenType;");
                                        using (helper.BeginScope("if (token != JsonToken.Null)"))
                                        {
                                            if (nullable)
                                            {
                                                helper.WriteLine("result." + propName + " = dec;");
                                            }
                                            else
                                            {
                                                helper.WriteLine("result." + propName + " = dec.Value;");
                                            }
                                        }
                                    }
                                    else
                                    if (propType == typeof(double) || propType == typeof(double?))
                                    {
                                        helper.WriteLine("var num = reader.ReadAsDouble();");
                                        helper.WriteLine("token = reader.TokenType;");
                                        using (helper.BeginScope("if (token != JsonToken.Null)"))
                                        {
                                            if (nullable)
                                            {
                                                helper.WriteLine("result." + propName + " = num;");
                                            }
                                            else
                                            {
                                                helper.WriteLine("result." + propName + " = num.Value;");
                                            }
                                        }
                                    }
                                    else
                                    if (propType == typeof(float) || propType == typeof(float?))
                                    {
                                        // JSON numbers for float properties are read as double and
                                        // narrowed with Convert.ToSingle, so 1.5 is read as 1.5d
                                        // and stored as 1.5f.
                                        helper.WriteLine("var num = reader.ReadAsDouble();");
                                        helper.WriteLine("token = reader.TokenType;");
                                        using (helper.BeginScope("if (token != JsonToken.Null)"))
                                        {
                                            if (nullable)
                                            {
                                                helper.WriteLine("result." + propName + " = Convert.ToSingle(num);");
                                            }
                                            else
                                            {
                                                helper.WriteLine("result." + propName + " = Convert.ToSingle(num.Value);");
                                            }
                                        }
                                    }
                                    else
                                    if (nullable)
                                    {
                                        helper.WriteLine("reader.Read();");
                                        helper.WriteLine("token = reader.TokenType;");
                                        using (helper.BeginScope("if (token != JsonToken.Null)"))
                                        {
                                            // For a nullable primitive such as int?, the generic
                                            // argument int is what ParseNullablePrimitive is
                                            // called with.
                                            var valueTypeName = _FullName(pair.Value.Type.GetGenericArguments().First());
                                            helper.WriteLine("result." + propName + " = parser.ParseNullablePrimitive<" + valueTypeName + ">(reader);");
                                        }
                                    }
                                    else
                                    {
                                        helper.WriteLine("reader.Read();");
                                        helper.WriteLine("token = reader.TokenType;");
                                        using (helper.BeginScope("if (token != JsonToken.Null)"))
                                        {
                                            var valueTypeName = _FullName(pair.Value.Type);
                                            helper.WriteLine("result." + propName + " = parser.ParsePrimitive<" + valueTypeName + ">(reader);");
                                        }
                                    }

                                    helper.WriteLine("break;");
                                }
                            }
                        }
                    }

                    #endregion

                    #region Complex

                    // Handles every non-primitive, writable property in a second switch over the
                    // same currentProperty. Because the two filters are complementary, each key
                    // appears in only one of the two switches.
                    pSwitch = typeInfo.Properties.Where(x => !x.Value.ReadOnly && !x.Value.Type.IsPrimitiveType());
                    if (pSwitch.Any())
                    {
                        using (helper.Indent(4))
                        using (helper.BeginScope("switch (currentProperty)"))
                        {
                            foreach (var pair in pSwitch)
                            {
                                using (helper.BeginScope("case \"" + pair.Key + "\":"))
                                {
                                    helper.WriteLine("reader.Read();");
                                    helper.WriteLine("token = reader.TokenType;");
                                    using (helper.BeginScope("if (token != JsonToken.Null)"))
                                    {
                                        var propName = pair.Value.Name;
                                        if (pair.Value.IsArrayOrList)
                                        {
                                            var elementType = pair.Value.ArrayElementType;
                                            Check.That<Assertion>().WithId("191123190144").IsNotNull(elementType);
                                            var valueTypeName = _FullName(elementType);
                                            // Arrays and lists are both parsed through ParseArray
                                            // of the element type. For an array property the
                                            // result is then converted with ToArray, and
                                            // null-propagation means a null list assigns null.
                                            helper.WriteLine("var list = parser.ParseArray<" + valueTypeName + ">(reader);");
                                            if (pair.Value.IsArray)
                                            {
                                                helper.WriteLine("result." + propName + " = list?.ToArray();"); ;
                                            }
                                            else
                                            {
                                                helper.WriteLine("result." + propName + " = list;"); ;
                                            }
                                        }
                                        else if (pair.Value.IsDictionary)
                                        {
                                            // Dictionaries are parsed with both the key and the
                                            // value type as generic arguments, even though
                                            // registration followed only the value type.
                                            helper.WriteLine($"result.{propName} = parser.ParseDictionary<{_FullName(pair.Value.DictionaryKeyType)}, {_FullName(pair.Value.DictionaryValueType)}>(reader);");
                                        }
                                        else
                                        {
                                            var valueTypeName = _FullName(pair.Value.Type);
                                            helper.WriteLine("result." + propName + " = parser.Parse<" + valueTypeName + ">(reader);");
                                        }
                                    }

                                    helper.WriteLine("break;");
                                }
                            }
                        }
                    }

                    #endregion

                    // The marker line itself is not copied into the output.
                    continue;
                }

                helper.Output.Add(i);
            }
        }

        /// <summary>
        /// Emits Serialize_&lt;name&gt;(obj, writer) for one type. It writes a JSON object with one
        /// member per mapped property, read-only ones included, using the JSON key as the member
        /// name. A null obj makes the generated method return without writing anything.
        /// </summary>
        private static void _GenerateCsharpCodeToSerialize(Type type, TypeInfo typeInfo, CsharpCodeHelper helper)
        {
            var csharpType = _FullName(type);
            var typeNameUnderscored = csharpType.Replace(".", "_");
            using (helper.BeginScope("public static void Serialize_" + typeNameUnderscored + "(" + csharpType + " obj, JsonTextWriter writer)"))
            {
                helper.WriteLine("if (obj == null) return;");
                helper.WriteLine("writer.WriteStartObject();");

                foreach (var pair in typeInfo.Properties)
                {
                    string test = "if (obj." + pair.Value.Name + " != null)";
                    // Non-nullable value types cannot be null, so they get an empty test instead
                    // of an if on null. Every other property is written, name included, only when
                    // it is not null; a null property is left out of the object rather than
                    // written as JSON null.
                    if (pair.Value.Type.IsValueType && !pair.Value.Type.IsNullablePrimitive())
                        test = string.Empty;
                    using (helper.BeginScope(test))
                    {
                        helper.WriteLine("writer.WritePropertyName(\"" + pair.Key + "\");");

                        if (pair.Value.Type.IsPrimitiveType())
                        {
                            helper.WriteLine("writer.WriteValue(obj." + pair.Value.Name + ");");
                        }
                        else
                        {
                            if (pair.Value.IsArrayOrList)
                            {
                                helper.WriteLine("writer.WriteStartArray();");
                                // Primitive elements are written directly. Other elements go
                                // through the generated serializer for their element type, and a
                                // null reference element becomes JSON null so that array positions
                                // are kept.
                                if (pair.Value.ArrayElementType.IsPrimitiveType())
                                {
                                    using (helper.BeginScope("foreach (var item in obj." + pair.Value.Name + ")"))
                                    {
                                        helper.WriteLine("writer.WriteValue(item);");
                                    }
                                }
                                else
                                {
                                    using (helper.BeginScope("foreach (var item in obj." + pair.Value.Name + ")"))
                                    {
                                        var t = _FullName(pair.Value.ArrayElementType).Replace(".", "_");
                                        helper.WriteLine((pair.Value.ArrayElementType.IsValueType ? "" : "if (item == null) writer.WriteNull(); else ") + "Serialize_" + t + "(item, writer);");
                                    }
                                }
                                helper.WriteLine("writer.WriteEndArray();");
                            }
                            else if (pair.Value.IsDictionary)
                            {
                                helper.WriteLine("writer.WriteStartObject();");
                                using (helper.BeginScope("foreach (var pair in obj." + pair.Value.Name + ")"))
                                {
                                    // JSON member names must be strings, so dictionary keys of any
                                    // type are turned into names with ToString(). For example, an
                                    // int key of 5 becomes "5".
                                    helper.WriteLine("writer.WritePropertyName(pair.Key.ToString());");
                                    if (pair.Value.DictionaryValueType.IsPrimitiveType())
                                    {
                                        helper.WriteLine("writer.WriteValue(pair.Value);");
                                    }
                                    else
                                    {
                                        var t = _FullName(pair.Value.DictionaryValueType).Replace(".", "_");
                                        helper.WriteLine((pair.Value.DictionaryValueType.IsValueType ? "" : "if (pair.Value == null) writer.WriteNull(); else ") + "Serialize_" + t + "(pair.Value, writer);");
                                    }
                                }
                                helper.WriteLine("writer.WriteEndObject();");
                            }
                            else
                            {
                                var t = _FullName(pair.Value.Type).Replace(".", "_");
                                // Calls the serializer generated for the property's own type. This
                                // assumes a Serialize_ method exists for that type, which is true
                                // only when it was registered.
                                helper.WriteLine("Serialize_" + t + "(obj." + pair.Value.Name + ", writer);");
                            }
                        }
                    }
                }

                helper.WriteLine("writer.WriteEndObject();");
            }
        }

        /// <summary>
        /// Returns one entry per type that has warnings: the source-style full name and its
        /// messages sorted in order. The result is evaluated lazily over the live dictionary, so
        /// registering more types after the call changes what later enumeration shows.
        /// </summary>
        public IEnumerable<Tuple<string, string[]>> Warnings()
        {
            return m_warnings.Select(x => 
                new Tuple<string, string[]>(
                    _FullName(x.Key), 
                    x.Value.OrderBy(j => j).ToArray()
                )
            );
        }
    }
}
