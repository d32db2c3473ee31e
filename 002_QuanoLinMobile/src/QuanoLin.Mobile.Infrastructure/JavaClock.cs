using System;
using Java.Lang;
using UtilsLite;

namespace QuanoLin.Mobile.Infrastructure
{
    /// <summary>
    /// The clock of the phone, read through Java's System.currentTimeMillis
    /// </summary>
    public class JavaClock : IClock
    {
        public DateTime UtcNow => DateTimeOffset.FromUnixTimeMilliseconds(JavaSystem.CurrentTimeMillis()).UtcDateTime;

        public DateTime Now => UtcNow.ToLocalTime();
    }
}
