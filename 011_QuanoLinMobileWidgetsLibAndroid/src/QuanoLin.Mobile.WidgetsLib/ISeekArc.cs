using System;
using Android.Widget;

namespace QuanoLin.Mobile.WidgetsLib
{
    /// <summary>
    /// The temperature knob of the home pages: an arc from the lowest to the highest temperature of the range, with the
    /// desired temperature (the one the user turns) and the measured one.
    /// </summary>
    public interface ISeekArc
    {
        #region Events
        /// <summary>The desired temperature changed, by a touch or by <see cref="SetDesiredTemp"/>.</summary>
        event EventHandler<SeekArcProgressChangedEventArgs> ProgressChanged;

        /// <summary>The user put a finger on the knob.</summary>
        event EventHandler StartTrackingTouch;

        /// <summary>The user lifted the finger from the knob.</summary>
        event EventHandler StopTrackingTouch;
        #endregion

        #region State
        eSeekArcMode SeekArcMode { get; set; }

        /// <summary>Whether a touch on the knob may turn it (with a mode that lets it be turned).</summary>
        bool IsTouchInsideEnabled { get; set; }
        #endregion

        #region Temperatures
        /// <summary>The temperatures at the two ends of the arc; the desired temperature is kept within them.</summary>
        void SetTempRange(int minTemp, int maxTemp);

        /// <summary>The lowest temperature a touch can set (the arc may start lower).</summary>
        void SetMinSettableTemp(int temp);

        /// <summary>Sets the desired temperature (kept within the range) and tells <see cref="ProgressChanged"/> when it changes.</summary>
        void SetDesiredTemp(int temp);

        int GetDesiredTemp();

        void HideDesiredTemp(bool hide);

        void SetMeasuredTemp(int temp);

        /// <summary>The layout that holds the + and - buttons of the knob, and its size in pixels.</summary>
        void SetButtonsContainer(LinearLayout container, int size);
        #endregion

        #region Heating animation
        void StartAnimation();

        void StopAnimation();

        void PauseAnimation();

        void ResumeAnimation();
        #endregion
    }
}
