namespace UtilsLite
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using Collections;
    using Diagnostics;

    /// <summary>
    /// Registry of the enums' literals, filled at start-up by the generated <c>EnumHelperLoader</c> so that
    /// <see cref="EnumHelper{TEnum}"/> needs no reflection on the device. An enum that is not registered is read by reflection.
    /// </summary>
    public static class EnumHelper
    {
        #region Inner Types

        public class TypeInfo
        {
            /// <param name="isFlags">the enum is [Flags]: its valid values are the combinations of its literals</param>
            /// <param name="literals">each literal: the boxed value and its name</param>
            /// <param name="invalid">the boxed value that stands for "no valid value"</param>
            public TypeInfo(bool isFlags, Pair<object, string>[] literals, object invalid)
            {
                IsFlags = isFlags;
                Literals = literals;
                Invalid = invalid;
            }

            public bool IsFlags { get; }

            public IList<Pair<object, string>> Literals { get; }

            public object Invalid { get; }

            /// <summary>The info of an enum read by reflection; its invalid value is 0 unless 0 is a literal, then the largest literal + 1.</summary>
            internal static TypeInfo FromReflection(Type enumType)
            {
                var literals = Enum.GetNames(enumType).Select(x => new Pair<object, string>(Enum.Parse(enumType, x), x)).ToArray();
                bool isFlags = enumType.IsDefined(typeof(FlagsAttribute), false);
                bool zeroIsLiteral = literals.Any(x => ToInt64(x.First) == 0);
                long invalid = isFlags || !zeroIsLiteral ? 0 : literals.Max(x => ToInt64(x.First)) + 1;
                return new TypeInfo(isFlags, literals, Enum.ToObject(enumType, invalid));
            }
        }

        #endregion

        #region Registry

        public static readonly SettableOnce<IConcurrentMapFactory> MapFactory = new SettableOnce<IConcurrentMapFactory>();

        private static IConcurrentMap<Type, TypeInfo> ms_typeInfos;

        static EnumHelper()
        {
            MapFactory.Changed += (s, e) => ms_typeInfos = MapFactory._.Create<Type, TypeInfo>();
        }

        public static void Register(Type enumType, TypeInfo typeInfo)
        {
            Check.That<PreCondition>()
                 .WithId("261210174501").IsNotNull(enumType)
                 .WithId("261210174502").IsNotNull(typeInfo);

            var map = ms_typeInfos;
            Check.That<Assertion>().WithId("261210174503").IsNotNull(map);

            map.AddOrUpdate(enumType, typeInfo);
        }

        /// <summary>The registered info of the enum, or null.</summary>
        internal static TypeInfo Find(Type enumType)
        {
            var map = ms_typeInfos;
            if (map == null)
                return null;

            var typeInfo = map.Get(enumType);
            return typeInfo.IsDefined ? typeInfo.Value : null;
        }

        internal static long ToInt64(object enumValue)
        {
            return Convert.ToInt64(enumValue, CultureInfo.InvariantCulture);
        }

        #endregion
    }

    /// <summary>Values, validity and parsing of the enum <typeparamref name="TEnum"/>.</summary>
    public static class EnumHelper<TEnum> where TEnum : struct
    {
        private static EnumHelper.TypeInfo ms_reflected;

        #region Values

        /// <summary>The literals, in declaration order.</summary>
        public static IList<TEnum> Values
        {
            get { return _TypeInfo.Literals.Select(x => (TEnum)x.First).ToList(); }
        }

        /// <summary>The value that stands for "no valid value".</summary>
        public static TEnum Invalid
        {
            get { return (TEnum)_TypeInfo.Invalid; }
        }

        /// <summary>True when <paramref name="value"/> is a literal, or for a [Flags] enum a combination of literals.</summary>
        public static bool Contains(TEnum value)
        {
            var typeInfo = _TypeInfo;
            if (typeInfo.IsFlags)
            {
                long allBits = typeInfo.Literals.Aggregate(0L, (bits, x) => bits | EnumHelper.ToInt64(x.First));
                return (EnumHelper.ToInt64(value) & ~allBits) == 0;
            }
            return typeInfo.Literals.Any(x => x.First.Equals(value));
        }

        /// <summary>True when every bit of <paramref name="bits"/> is set in <paramref name="value"/>.</summary>
        public static bool HasBitSet(TEnum value, TEnum bits)
        {
            long mask = EnumHelper.ToInt64(bits);
            return (EnumHelper.ToInt64(value) & mask) == mask;
        }

        #endregion

        #region Parsing

        /// <summary>A literal's name or a number; true only for a valid value (see <see cref="Contains"/>).</summary>
        public static bool TryParse(string text, out TEnum value)
        {
            value = Invalid;
            if (text == null)
                return false;

            text = text.Trim();
            object candidate;
            long number;
            if (long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
                candidate = Enum.ToObject(typeof(TEnum), number);
            else
                candidate = _TypeInfo.Literals.Where(x => x.Second == text).Select(x => x.First).FirstOrDefault()
                    ?? (Enum.TryParse(typeof(TEnum), text, false, out var named) ? named : null); // another name of a literal's value (eCurrency.EUR = Euro)

            if (candidate == null || !Contains((TEnum)candidate))
                return false;

            value = (TEnum)candidate;
            return true;
        }

        public static TEnum Parse(string text)
        {
            TEnum value;
            Check.That<PreCondition>().WithId("261210174504").IsTrue(TryParse(text, out value), "Not a " + typeof(TEnum).Name + ": " + text);
            return value;
        }

        public static TEnum ParseOrDefault(string text, TEnum defaultValue)
        {
            TEnum value;
            return TryParse(text, out value) ? value : defaultValue;
        }

        public static TEnum ParseOrInvalid(string text)
        {
            return ParseOrDefault(text, Invalid);
        }

        public static TEnum ParseOrInvalid(int number)
        {
            var value = (TEnum)Enum.ToObject(typeof(TEnum), number);
            return Contains(value) ? value : Invalid;
        }

        #endregion

        private static EnumHelper.TypeInfo _TypeInfo
        {
            get { return EnumHelper.Find(typeof(TEnum)) ?? (ms_reflected ?? (ms_reflected = EnumHelper.TypeInfo.FromReflection(typeof(TEnum)))); }
        }
    }
}
