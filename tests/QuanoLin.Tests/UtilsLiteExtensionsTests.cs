/*
 * Checks the UtilsLite helpers as the app uses them: EnumHelper parsing and bit tests behind
 * AppOptions.FromUser, and Range containment for the night hours of AppSettings. FromUser takes
 * the number between the at signs of a user name and reads it as eAppOptions flags.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using QuanoLin.Mobile.Core;
using UtilsLite;
using Xunit;

namespace QuanoLin.Tests
{
    public class UtilsLiteExtensionsTests
    {
        #region EnumHelper<T> as AppOptions.FromUser uses it

        [Fact]
        public void The_number_between_at_signs_of_the_user_name_sets_the_option_bits()
        {
            // 17 = UseTestBackend (1) | DebugLoggingEnabled (16)
            var options = AppOptions.FromUser("mario@17@example.com");

            Assert.True(options.UseTestBackend);
            Assert.True(options.DebugLoggingEnabled);
            Assert.False(options.QuickCacheExpiration);
            Assert.False(options.DeveloperMode);
        }

        [Fact]
        public void A_number_with_a_bit_that_is_no_option_sets_no_option()
        {
            // 131073 = bit 17 (no such option) | UseTestBackend: not an eAppOptions value, so ParseOrDefault gives None
            var options = AppOptions.FromUser("mario@131073@example.com");

            Assert.False(options.UseTestBackend);
            // ParseOrDefault rejects the whole number rather than keeping the bits it knows, so
            // even UseTestBackend stays off.
            Assert.Equal(eAppOptions.None, EnumHelper<eAppOptions>.ParseOrDefault("131073", eAppOptions.None));
        }

        [Fact]
        public void HasBitSet_needs_every_bit_of_the_flag()
        {
            var options = eAppOptions.UseTestBackend | eAppOptions.DebugLoggingEnabled;

            Assert.True(EnumHelper<eAppOptions>.HasBitSet(options, eAppOptions.DebugLoggingEnabled));
            Assert.False(EnumHelper<eAppOptions>.HasBitSet(options, eAppOptions.UseDevBackend));
            // The combined flag fails because UseDevBackend is missing, even though UseTestBackend
            // is set.
            Assert.False(EnumHelper<eAppOptions>.HasBitSet(options, eAppOptions.UseTestBackend | eAppOptions.UseDevBackend));
        }

        #endregion

        #region Range<T> as AppSettings' night ranges use it

        /// <summary>
        /// Both bounds count as inside: 00:00 and 07:00 are night, 07:01 is not, and 22:59 falls
        /// before the 23-24 range.
        /// </summary>
        [Theory]
        [InlineData(23, 0, true)]
        [InlineData(0, 0, true)]
        [InlineData(6, 59, true)]
        [InlineData(7, 0, true)]
        [InlineData(7, 1, false)]
        [InlineData(22, 59, false)]
        public void A_time_of_day_is_night_when_a_night_range_contains_it_bounds_included(int hours, int minutes, bool isNight)
        {
            // the night ranges of AppSettings
            IList<Range<TimeSpan>> nightRanges = new List<Range<TimeSpan>>
            {
                new Range<TimeSpan>(TimeSpan.FromHours(23), TimeSpan.FromHours(24)),
                new Range<TimeSpan>(TimeSpan.FromHours(0), TimeSpan.FromHours(7))
            };

            var timeOfDay = new TimeSpan(hours, minutes, 0);

            // The night spans midnight, so it is split into two ranges and a time is night when
            // any one of them contains it.
            Assert.Equal(isNight, nightRanges.Any(x => x.Contains(timeOfDay)));
        }

        #endregion
    }
}
