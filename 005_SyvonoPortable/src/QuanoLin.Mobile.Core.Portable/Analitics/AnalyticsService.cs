/*
 * Holds the process-wide analytics implementation. The static constructor installs the do-nothing
 * singleton first, and the setter's precondition rejects null, so Current has a value before any
 * caller reads it.
 */
using UtilsLite.Diagnostics;
using UtilsLite.Patterns;


using QuanoLin.Mobile.Core.Infrastructure;

namespace QuanoLin.Mobile.Core.Analitics
{
    public static class AnalyticsService
    {
        static IAnalyticsServiceImpl ms_current;

        static AnalyticsService()
        {
            Current = Singleton<NullAnalyticsServiceImpl>.Instance;
        }


        public static IAnalyticsServiceImpl Current
        {
            get { return ms_current; }
            set 
            {
                Check.That<PreCondition>()
                     .WithId("190117163311").IsNotNull(value);

                ms_current = value;
            }
        }
    }
}
