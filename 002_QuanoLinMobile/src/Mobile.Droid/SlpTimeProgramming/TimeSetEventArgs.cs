/*
 * Event arguments carrying one TimeSpan, given directly or built from hours and minutes with
 * seconds fixed at zero; the value cannot change after construction.
 */
using System;

namespace QuanoLin.Mobile.SlpTimeProgramming
{ 
    public class TimeSetEventArgs : EventArgs
    {
        #region · Fields ·
        readonly TimeSpan m_time;
        #endregion

        #region · Properties ·
        public TimeSpan Time => m_time;

        #endregion

        #region · Construction ·
        public TimeSetEventArgs(int hours, int minutes)
        {
            m_time = new TimeSpan(hours, minutes, seconds: 0);
        }

        public TimeSetEventArgs(TimeSpan time)
        {
            m_time = time;
        }
        #endregion
    }
}
