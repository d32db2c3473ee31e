/*
 * Reflection helpers on Type: display names, enum literals, interface tests, and property
 * accessors. The accessors are built as expression trees and compiled into delegates that take the
 * target as object.
 */
namespace UtilsLite.Extensions
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Reflection;

    public static class TypeEx
    {
        #region Names

        /// <summary>The type's name without namespace and generic arity ("List`1" -> "List").</summary>
        public static string GetSimpleName(this Type self)
        {
            var name = self.Name;
            int index = name.IndexOf('`');
            // Name already holds no namespace; everything from the backtick on is cut.
            return index < 0 ? name : name.Substring(0, index);
        }

        /// <summary>The literals (public static fields) of an enum type.</summary>
        public static IEnumerable<FieldInfo> GetEnumLiterals(this Type self)
        {
            // The enum's hidden value field is an instance field, so only the literals are
            // returned.
            return self.GetFields(BindingFlags.Public | BindingFlags.Static);
        }

        #endregion

        #region Interfaces

        /// <summary>True when <paramref name="self"/> implements the interface (an interface does not implement itself).</summary>
        public static bool ImplementsInterface(this Type self, Type interfaceType)
        {
            // GetInterfaces includes inherited interfaces, but types are compared exactly, so an
            // open generic such as IEnumerable<> does not match List<int>.
            return self.GetInterfaces().Contains(interfaceType);
        }

        public static bool ImplementsInterface<TInterface>(this Type self)
        {
            return self.ImplementsInterface(typeof(TInterface));
        }

        #endregion

        #region Compiled accessors

        /// <summary>obj => ((self)obj).Property, compiled.</summary>
        public static Func<object, object> CompilePropertyGetter(this Type self, PropertyInfo propertyInfo)
        {
            var obj = Expression.Parameter(typeof(object), "obj");
            // Convert casts or unboxes the object to the declaring type and boxes a value-type
            // result back to object. A target of the wrong type throws InvalidCastException.
            var body = Expression.Convert(Expression.Property(Expression.Convert(obj, self), propertyInfo), typeof(object));
            // Compile builds a new delegate on each call, so the delegate is worth keeping rather
            // than rebuilding it for each access.
            return Expression.Lambda<Func<object, object>>(body, obj).Compile();
        }

        /// <summary>(obj, value) => ((self)obj).Property = (TProperty)value, compiled.</summary>
        public static Action<object, object> CompilePropertySetter(this Type self, PropertyInfo propertyInfo)
        {
            var obj = Expression.Parameter(typeof(object), "obj");
            var value = Expression.Parameter(typeof(object), "value");
            // The value is cast or unboxed to the property type before assignment; a value of
            // another type throws when the setter runs.
            var body = Expression.Assign(
                Expression.Property(Expression.Convert(obj, self), propertyInfo),
                Expression.Convert(value, propertyInfo.PropertyType));
            return Expression.Lambda<Action<object, object>>(body, obj, value).Compile();
        }

        #endregion
    }
}
