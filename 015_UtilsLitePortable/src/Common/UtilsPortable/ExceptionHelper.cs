/*
 * Looks up the non-public Exception method InternalPreserveStackTrace once and exposes it as an
 * extension that invokes it on a given exception.
 */
namespace UtilsLite
{
    using System;
    using System.Reflection;
    using UtilsLite.Expressions;

    public static class ExceptionHelper
    {
        #region PRIVATE READ ONLY

        private static readonly Action<Exception> ms_delegate;

        #endregion

        #region BINARY CTOR

        static ExceptionHelper()
        {
            // Reflection and compilation happen once in the type initializer, so each call only
            // goes through the cached delegate.
            ms_delegate = LambdaCompiler.CompileAction<Exception>(
                typeof(Exception).GetMethod("InternalPreserveStackTrace", BindingFlags.Instance | BindingFlags.NonPublic));
        }
        #endregion

        #region EXTENSIONS
        public static void PreserveStackTrace(this Exception self)
        {
            ms_delegate(self);
        }
        #endregion
    }
}
