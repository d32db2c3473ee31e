namespace UtilsLite
{
    using System;

    /// <summary>
    /// Numbers the days of the week from a first day on: with Monday first and first value 1, Monday is 1 and Sunday 7.
    /// Used to order the days as the culture's week does.
    /// </summary>
    public class DayOfWeekMapper
    {
        private readonly DayOfWeek m_firstDayOfWeek;
        private readonly int m_firstValue;

        public DayOfWeekMapper(DayOfWeek firstDayOfWeek, int firstValue = 0)
        {
            m_firstDayOfWeek = firstDayOfWeek;
            m_firstValue = firstValue;
        }

        public int MappedValue(DayOfWeek dayOfWeek)
        {
            return m_firstValue + ((int)dayOfWeek - (int)m_firstDayOfWeek + 7) % 7;
        }
    }
}
