using System;
using UtilsLite.Patterns;

namespace QuanoLin.Mobile.Communications.Infrastructure.Extensions
{
    /// <summary>Lets a proxy create its call straight from its injected factory: <c>Factory.Create&lt;T&gt;(url)</c>.</summary>
    public static class RestMethodFactoryInjectableEx
    {
        public static IRestMethod<TResult> Create<TResult>(this Injectable<IRestMethodFactory> factory, String relativeUrl, bool secure = false)
            => factory._.Create<TResult>(relativeUrl, secure);
    }
}
