using System;

namespace QuanoLin.Mobile
{
    /// <summary>Raised by a call to the cloud when the phone cannot reach the internet.</summary>
    public class InternetUnreachableException
        : Exception
    {
        public InternetUnreachableException()
            : base("Internet unreachable")
        {
        }
    }
}
