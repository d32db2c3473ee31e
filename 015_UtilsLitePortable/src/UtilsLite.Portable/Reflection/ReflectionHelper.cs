using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

using UtilsLite.Diagnostics;

namespace UtilsLite.Reflection
{
    /// <summary>
    /// Names of properties taken from lambda expressions (<c>x => x.Prop</c>) and access to properties by reflection.
    /// </summary>
    public static class ReflectionHelper
    {
        #region Names

        /// <summary>The name of the property of the expression: "Prop" for <c>x => x.A.Prop</c>.</summary>
        /// <param name="self">Only used to infer <typeparamref name="T"/>; may be null.</param>
        public static string PropertyName<T, TProp>(this T self, Expression<Func<T, TProp>> expression)
        {
            Check.That<PreCondition>().WithId("261210174601").IsNotNull(expression);

            return _MemberExpression(expression).Member.Name;
        }

        /// <summary>The dotted path of the properties of the expression: "A.Prop" for <c>x => x.A.Prop</c>.</summary>
        /// <param name="self">Only used to infer <typeparamref name="TModel"/>; may be null.</param>
        public static string PropertyPath<TModel, TResult>(TModel self, Expression<Func<TModel, TResult>> expression)
        {
            Check.That<PreCondition>().WithId("261210174602").IsNotNull(expression);

            var names = new List<string>();
            Expression current = _MemberExpression(expression);
            while (current is MemberExpression member)
            {
                names.Insert(0, member.Member.Name);
                current = member.Expression;
            }
            return string.Join(".", names);
        }

        #endregion


        #region Access

        /// <summary>
        /// Sets the property of the expression to the value that <paramref name="valueByPath"/> gives for its path
        /// (see <see cref="PropertyPath{TModel, TResult}"/>).
        /// </summary>
        public static void SetProperty<T, TProp>(this T self, Expression<Func<T, TProp>> expression, Func<string, TProp> valueByPath)
        {
            Check.That<PreCondition>().WithId("261210174603").IsNotNull(self)
                .WithId("261210174604").IsNotNull(expression)
                .WithId("261210174605").IsNotNull(valueByPath);

            var member = _MemberExpression(expression);
            var property = member.Member as PropertyInfo;
            Check.That<PreCondition>().WithId("261210174606").IsNotNull(property);

            object owner = self;
            if (!(member.Expression is ParameterExpression))
            {
                owner = Expression.Lambda(member.Expression, expression.Parameters).Compile().DynamicInvoke(self);
            }

            var value = valueByPath(PropertyPath(self, expression));
            property.SetValue(owner, value);
        }

        /// <summary>
        /// Runs the action with the path of the property of the expression (see <see cref="PropertyPath{TModel, TResult}"/>),
        /// its value and whether the value could be read (false when an object on the way is null: the value is then the default).
        /// </summary>
        public static void RunActionForProperty<T, TProp>(this T self, Expression<Func<T, TProp>> expression, Action<string, TProp, bool> action)
        {
            Check.That<PreCondition>().WithId("261210185101").IsNotNull(self)
                .WithId("261210185102").IsNotNull(expression)
                .WithId("261210185103").IsNotNull(action);

            TProp value;
            bool ok;
            try
            {
                value = expression.Compile()(self);
                ok = true;
            }
            catch (NullReferenceException)
            {
                value = default(TProp);
                ok = false;
            }
            action(PropertyPath(self, expression), value, ok);
        }

        public static IList<PropertyInfoWrapper> Properties(Type type, Func<PropertyInfo, bool> predicate)
        {
            return Properties(type, BindingFlags.Instance | BindingFlags.Public, predicate);
        }

        public static IList<PropertyInfoWrapper> Properties(Type type, BindingFlags bindingFlags, Func<PropertyInfo, bool> predicate)
        {
            Check.That<PreCondition>().WithId("261210174607").IsNotNull(type)
                .WithId("261210174608").IsNotNull(predicate);

            return type.GetProperties(bindingFlags)
                .Where(predicate)
                .Select(x => new PropertyInfoWrapper(x))
                .ToList();
        }

        #endregion


        #region Implementation

        // The body, without the conversion the compiler adds when the property type differs from the result type.
        private static MemberExpression _MemberExpression(LambdaExpression expression)
        {
            var body = expression.Body;
            if (body is UnaryExpression unary && unary.NodeType == ExpressionType.Convert)
            {
                body = unary.Operand;
            }

            var member = body as MemberExpression;
            Check.That<PreCondition>().WithId("261210174609").IsNotNull(member);
            return member;
        }

        #endregion
    }
}
