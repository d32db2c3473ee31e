/*
 * Builds localized status text about remaining time and ready showers from Android string
 * resources, using the application-wide context captured when the provider is constructed. Working
 * formats the remaining time as whole hours plus two-digit minutes. The shower methods share one
 * private helper that picks a "none", "one" or "many" resource by count.
 */
using System;
using System.Text;
using Android.App;
using Android.Content;
using QuanoLin.Mobile.Presentation.Infrastructure;
using UtilsLite.Extensions;

namespace QuanoLin.Mobile.Infrastructure
{
    public class RemainingTimeTextProvider : IRemainingTimeTextProvider
    {
        private readonly Context m_context;

        public RemainingTimeTextProvider()
        {
            m_context = Application.Context;
        }

        public String Working(TimeSpan remainingTime)
        {
            // Days are folded into the hour count and seconds are dropped: 1 day 2 h 5 min 40 s
            // gives hours 26 and minutes "05".
            return m_context.Resources.GetString(Resource.String.hts_shwd_remaining_minimum).FormatMe(remainingTime.Hours + remainingTime.Days * 24, remainingTime.Minutes.ToString("00"));
        }

        public String IdleWithReadyShowers(Int32 showers)
        {
            if (showers <= 0)
            {
                return _IdleWithoutReadyShowers();
            }

            return _ReadyShowers(showers);
        }

        public String NightWithoutReadyShowers()
        {
            return m_context.Resources.GetString(Resource.String.hts_shwd_night);
        }

        public String OffWithReadyShowers(Int32 showers)
        {
            StringBuilder builder = new StringBuilder();

            builder.Append(m_context.Resources.GetString(Resource.String.hts_shwd_off));
            // A newline puts the ready-shower count on a second line below the "off" text.
            builder.Append("\n");
            builder.Append(_ReadyShowers(showers));

            return builder.ToString();
        }

        /// <summary>
        /// Counts of zero or below select the "none" text, so a negative count never reaches the
        /// numeric format.
        /// </summary>
        private String _ReadyShowers(Int32 showers)
        {
            if (showers <= 0)
                return m_context.Resources.GetString(Resource.String.hts_shwd_none);

            if (showers == 1)
                return m_context.Resources.GetString(Resource.String.hts_shwd_one);

            return m_context.Resources.GetString(Resource.String.hts_shwd_n).FormatMe(showers);
        }

        private String _IdleWithoutReadyShowers()
        {
            return _ReadyShowers(0);
        }
    }
}
