using System;
using System.Linq.Expressions;
using System.Reflection;

namespace UtilsLite.Expressions
{
    /// <summary>
    /// Compiles delegates that call methods found by reflection (faster than <see cref="MethodBase.Invoke(object, object[])"/>).
    /// </summary>
    public static class LambdaCompiler
    {
        /// <summary>
        /// An action that calls the parameterless instance method on its argument (or the static method with that argument).
        /// When the method is null (absent on this runtime) the action does nothing.
        /// </summary>
        public static Action<TArg> CompileAction<TArg>(MethodInfo method)
        {
            if (method == null)
            {
                return x => { };
            }

            var parameter = Expression.Parameter(typeof(TArg), "x");
            var call = method.IsStatic ? Expression.Call(method, parameter) : Expression.Call(parameter, method);
            return Expression.Lambda<Action<TArg>>(call, parameter).Compile();
        }
    }
}
