/*
 * Produces remaining-time texts for four situations: working with a TimeSpan, idle or off with a
 * shower count, and night with none.
 */
using System;

namespace QuanoLin.Mobile.Presentation.Infrastructure
{
    public interface IRemainingTimeTextProvider
    {
        string Working(TimeSpan remainingTime);

        string IdleWithReadyShowers(int showers);

        string NightWithoutReadyShowers();

        string OffWithReadyShowers(int showers);
    }
}
