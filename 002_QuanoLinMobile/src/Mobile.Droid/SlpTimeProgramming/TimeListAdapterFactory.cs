using System;
using UtilsLite;
using UtilsLite.Diagnostics;

namespace QuanoLin.Mobile.SlpTimeProgramming
{
    /// <summary>
    /// Factory for creating adapters meant to create input controls for selecting day times.
    /// </summary>
    /// <remarks>
    /// Use the properties of this class to create already configured adapters.
    /// </remarks>
    public class TimeListAdapterFactory
    {
        #region · Fields ·
        /// <summary>
        /// The smallest bit of time that your adapters will render.
        /// </summary>
        private readonly TimeSpan m_tick;
        #endregion

        #region · Construction ·

        /// <param name="tick">The smallest bit of time that your adapters will render.</param>
        /// <exception cref="PreCondition">Precondition failed.
        /// Raised when <paramref name="tick"/> is neither 10 nor 15 minutes.
        /// Id = 161115123010</exception>
        public TimeListAdapterFactory(TimeSpan tick)
        {
            Check.That<PreCondition>().WithId(id: "161115123010")
                 .IsTrue(tick == TimeSpan.FromMinutes(10) || tick == TimeSpan.FromMinutes(15));
            m_tick = tick;
        }
        #endregion

        #region · Facilities ·
        /// <summary>
        /// Returns an adapter for editing slices
        /// </summary>
        /// <exception cref="PostCondition">Postcondition failed.
        /// Raised when <c>retVal</c> is null.
        /// Id = 710201000426</exception>
        public TimeListAdapter ForEditSlice(bool isLowerBound, Range<TimeSpan> currTimeRange)
        {
            TimeListAdapter retVal;
            if (isLowerBound)
            {
                var range = Range.Create(TimeSpan.Zero, currTimeRange.UpperBound.Subtract(m_tick));
                TimeSpan timeToSelect = currTimeRange.LowerBound;
                retVal = new TimeListAdapter(range, timeToSelect, highlightSelected: true, tick: m_tick);
            }
            else
            {
                var range = Range.Create(currTimeRange.LowerBound.Add(m_tick), TimeSpan.FromDays(1));
                TimeSpan timeToSelect = currTimeRange.UpperBound;
                retVal = new TimeListAdapter(range, timeToSelect, highlightSelected: true, tick: m_tick);
            }
            Check.That<PostCondition>().WithId(id: "710201000426").IsNotNull(retVal);

            return retVal;
        }

        /// <exception cref="PreCondition">Precondition failed.
        /// Raised when <paramref name="isLowerBound"/> is false and <paramref name="startTime"/>
        /// is not a value.
        /// Id = 710201000427</exception>
        /// <exception cref="PostCondition">Postcondition failed.
        /// Raised when <c>retVal</c> is null.
        /// Id = 710201000428</exception>
        public TimeListAdapter ForNewSlice(bool isLowerBound, TimeSpan? startTime)
        {
            Check.That<PreCondition>().WithId(id: "710201000427").IsTrue(isLowerBound || startTime != null);
            TimeListAdapter retVal;
            if (isLowerBound)
            {
                var range = Range.Create(TimeSpan.Zero, TimeSpan.FromDays(1).Subtract(m_tick));
                TimeSpan timeToSelect = TimeSpan.FromHours(12);
                retVal = new TimeListAdapter(range, timeToSelect, highlightSelected: false, tick: m_tick);
            }
            else
            {
                var range = Range.Create(startTime.Value.Add(m_tick), TimeSpan.FromDays(1));
                retVal = new TimeListAdapter(range, startTime.Value.Add(m_tick), highlightSelected: false, tick: m_tick);
            }
            
            Check.That<PostCondition>().WithId(id: "710201000428").IsNotNull(retVal);

            return retVal;          
        }
        #endregion
    }
}
