/*
 * Implements IAppBootstrapper with a Run method whose body is empty, so calling it has no effect.
 */
using System.Diagnostics.CodeAnalysis;
using QuanoLin.Mobile.Core.Infrastructure;

namespace QuanoLin.Mobile.Core
{
    public class AppBootstrapper : IAppBootstrapper
    {
        public void Run()
        {
        }
    }
}
