using System;

namespace QuanoLin.Mobile.WidgetsLib
{
    /// <summary>The desired temperature of a <see cref="SeekArc"/> changed.</summary>
    public class SeekArcProgressChangedEventArgs : EventArgs
    {
        public SeekArcProgressChangedEventArgs(int progress, bool fromUser)
        {
            Progress = progress;
            FromUser = fromUser;
        }

        /// <summary>The new desired temperature.</summary>
        public int Progress { get; }

        /// <summary>True when a touch turned the knob, false when the code set the temperature.</summary>
        public bool FromUser { get; }
    }
}
