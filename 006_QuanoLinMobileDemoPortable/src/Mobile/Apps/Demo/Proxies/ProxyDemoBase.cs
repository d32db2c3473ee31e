/*
 * Shared base for demo proxies. It holds the simulated latency and a set of injectable service
 * slots that derived proxies use to answer calls themselves.
 */
using System;
using QuanoLin.Mobile.Core;
using QuanoLin.Mobile.Core.Services;
using QuanoLin.Mobile.Demo.Infrastructure;
using QuanoLin.Mobile.Entities.Repos;
using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Patterns;

namespace QuanoLin.Mobile.Demo
{
    public abstract class ProxyDemoBase
    {
        /// <summary>
        /// Milliseconds, because derived proxies pass it to Task.Delay.
        /// </summary>
        public const int Delay = 500;

        /// <summary>
        /// Each slot is created per instance and is readonly, so the slot object cannot be replaced
        /// even though the field is public.
        /// </summary>
        public readonly Injectable<ReadOnlyAppState> AppState = new Injectable<ReadOnlyAppState>();
        public readonly Injectable<IDatabase> Database = new Injectable<IDatabase>();
        public readonly Injectable<IDemoEnvironment> Environment = new Injectable<IDemoEnvironment>();
        public readonly Injectable<IClock> Clock = new Injectable<IClock>();
        public readonly Injectable<IDemoObjMapper> DemoObjMapper = new Injectable<IDemoObjMapper>();
        public readonly Injectable<WaterTemperatureProbeDemo> Probe = new Injectable<WaterTemperatureProbeDemo>();
        public readonly Injectable<IWheCalculatorFactory> WheCalculatorFactory = new Injectable<IWheCalculatorFactory>();
    }
}
