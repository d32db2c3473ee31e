/*
 * A do-nothing analytics implementation: LogEvent discards every event name. The constructor is
 * private, so instances come through the Singleton base, and the nested Factory is the code shown
 * creating one.
 */
using UtilsLite.Collections;
using UtilsLite.Diagnostics;
using UtilsLite.Patterns;

namespace QuanoLin.Mobile.Core.Analitics
{
    public class NullAnalyticsServiceImpl : Singleton<NullAnalyticsServiceImpl>, IAnalyticsServiceImpl
    {
        NullAnalyticsServiceImpl()
        {
        }

        public void LogEvent(string eventName)
        {
        }

        protected class Factory : IFactory
        {
            public NullAnalyticsServiceImpl Create()
            {
                return new NullAnalyticsServiceImpl();
            }
        }
    }
}
