namespace UtilsLite
{
    using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Linq.Expressions;
	using System.Reflection;
	using Diagnostics;
	using UtilsLite.Extensions;
	using UtilsLite.Reflection;

    /// <summary>
    /// Helps the common pattern of mapping a read-only propery that wraps a string
    /// to some enum value. For simplicity, we ignore any culture semantics.
    /// </summary>
    /// <typeparam name="T">Host of enum string property</typeparam>
    /// <typeparam name="TEnum">Mapped Enum type</typeparam>
    public class EnumPropertyMapper<T, TEnum> where TEnum : struct, IComparable
    {
        #region PRIVATE READ ONLY
        private static readonly IList<PropertyInfoWrapper> ms_candidates = ReflectionHelper.Properties(
            typeof(T), 
            BindingFlags.Instance | BindingFlags.Public,
            (PropertyInfo prop) => (prop.GetSetMethod() != null) && (prop.PropertyType == typeof(string))
        );
        private static readonly TEnum ms_invalid = EnumHelper<TEnum>.Invalid;
        #endregion

        #region FIELDS
        private readonly PropertyInfoWrapper m_stringProp; //Id property is a string rep of the Enum type
        private TEnum                        m_cache = ms_invalid; //Cache is invalidated on write

        #endregion

        #region CTOR
        /// <param name="stringExpr">pointer to the string property in the host</param>
        public EnumPropertyMapper(Expression<Func<T, string>> stringExpr)
        {
            Check.That<PreCondition>().WithId("181030093816").IsNotNull(stringExpr);
            var propName = ReflectionHelper.PropertyName(Null.OfType<T>(), stringExpr);
            m_stringProp = ms_candidates                //resolve and store the Id property
                .First(x => x.Name == propName);
        }
        #endregion

        public TEnum Get(T instance)
        {
            Check.That<PreCondition>().WithId("181030092412").IsNotNull(instance);
            if(m_cache.CompareTo(ms_invalid) != 0)
                return m_cache;
            
            var value = EnumHelper<TEnum>.ParseOrInvalid((string)m_stringProp.Getter(instance));
            m_cache = value;
            return value;
        }
        public void Set(T instance, TEnum newValue)
        {
            Check.That<PreCondition>().WithId("181030092907").IsNotNull(instance);
            if(EnumUtils.IsInvalid(newValue))
            {   //value of a string property cannot be an invalid enum
                m_stringProp.Setter(instance, default(string));
                InvalidateCache();
            }
            else
            {
                //store value as-is to allow for values-in-flight to pass through for validation
                var value = newValue.ToString();
                m_stringProp.Setter(instance, value);
                m_cache = newValue; //store the actual value
            }
        }

        public void InvalidateCache() { m_cache = ms_invalid; }
    }
}
