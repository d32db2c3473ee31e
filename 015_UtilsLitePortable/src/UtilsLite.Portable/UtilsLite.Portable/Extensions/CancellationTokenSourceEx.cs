namespace UtilsLite.Extensions
{
    using System.Threading;

    public static class CancellationTokenSourceEx
    {
        /// <summary>Cancels the source after <paramref name="milliseconds"/>; returns it.</summary>
        public static CancellationTokenSource WithTimeout(this CancellationTokenSource self, int milliseconds)
        {
            self.CancelAfter(milliseconds);
            return self;
        }
    }
}
