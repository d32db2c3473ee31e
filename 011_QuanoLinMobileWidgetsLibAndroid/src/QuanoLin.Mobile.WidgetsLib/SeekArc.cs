using System;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace QuanoLin.Mobile.WidgetsLib
{
    /// <summary>
    /// The temperature knob (a circular slider) on the Android stand-in: it keeps the range, the desired and the measured
    /// temperatures, and turns touches into tracking and progress events; nothing is drawn. The arc makes a full turn
    /// clockwise from the top of the view, from the lowest temperature of the range to the highest.
    /// </summary>
    public class SeekArc : View, ISeekArc
    {
        #region Fields
        private int m_minTemp;
        private int m_maxTemp = 100;
        private int m_minSettableTemp;
        private int m_desiredTemp;
        private eSeekArcMode m_seekArcMode = eSeekArcMode.On;
        private bool m_isTouchInsideEnabled = true;
        #endregion

        #region What the knob shows (kept: the stand-in draws nothing)
        private int m_measuredTemp;
        private bool m_isDesiredTempHidden;
        private LinearLayout m_buttonsContainer;
        private int m_buttonsContainerSize;
        private bool m_isAnimating;
        private bool m_isAnimationPaused;
        #endregion

        /// <summary>The constructor the layout inflater calls.</summary>
        public SeekArc(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        #region Events
        public event EventHandler<SeekArcProgressChangedEventArgs> ProgressChanged;

        public event EventHandler StartTrackingTouch;

        public event EventHandler StopTrackingTouch;
        #endregion

        #region State
        public eSeekArcMode SeekArcMode
        {
            get { return m_seekArcMode; }
            set { m_seekArcMode = value; }
        }

        public bool IsTouchInsideEnabled
        {
            get { return m_isTouchInsideEnabled; }
            set { m_isTouchInsideEnabled = value; }
        }
        #endregion

        #region Temperatures
        public void SetTempRange(int minTemp, int maxTemp)
        {
            m_minTemp = minTemp;
            m_maxTemp = maxTemp;
            _SetDesiredTemp(m_desiredTemp, false);
        }

        public void SetMinSettableTemp(int temp)
        {
            m_minSettableTemp = temp;
        }

        public void SetDesiredTemp(int temp)
        {
            _SetDesiredTemp(temp, false);
        }

        public int GetDesiredTemp()
        {
            return m_desiredTemp;
        }

        public void HideDesiredTemp(bool hide)
        {
            m_isDesiredTempHidden = hide;
        }

        public void SetMeasuredTemp(int temp)
        {
            m_measuredTemp = temp;
        }

        public void SetButtonsContainer(LinearLayout container, int size)
        {
            m_buttonsContainer = container;
            m_buttonsContainerSize = size;
        }
        #endregion

        /// <summary>What the knob shows (the stand-in phone prints it, as it draws nothing).</summary>
        public override string ToString()
        {
            return m_isDesiredTempHidden ? m_measuredTemp + "°" : m_measuredTemp + "° (set " + m_desiredTemp + "°)";
        }

        #region Heating animation
        public void StartAnimation()
        {
            m_isAnimating = true;
        }

        public void StopAnimation()
        {
            m_isAnimating = false;
        }

        public void PauseAnimation()
        {
            m_isAnimationPaused = true;
        }

        public void ResumeAnimation()
        {
            m_isAnimationPaused = false;
        }
        #endregion

        #region Touch
        /// <summary>
        /// A finger down starts the tracking and up stops it, in every mode (the page may tell why the knob does not turn);
        /// the position turns the knob only when the mode and <see cref="IsTouchInsideEnabled"/> let it.
        /// </summary>
        public override bool OnTouchEvent(MotionEvent e)
        {
            if (!Enabled)
            {
                return false;
            }

            switch (e.Action)
            {
                case MotionEventActions.Down:
                    StartTrackingTouch?.Invoke(this, EventArgs.Empty);
                    _TurnTo(e);
                    return true;

                case MotionEventActions.Move:
                    _TurnTo(e);
                    return true;

                case MotionEventActions.Up:
                    _TurnTo(e);
                    StopTrackingTouch?.Invoke(this, EventArgs.Empty);
                    return true;

                default:
                    return false;
            }
        }
        #endregion

        #region Private methods
        private bool _IsTurnable()
        {
            return m_isTouchInsideEnabled && (m_seekArcMode == eSeekArcMode.On || m_seekArcMode == eSeekArcMode.MODE_READ_WRITE);
        }

        /// <summary>The temperature at the angle of the touch around the centre of the view, not below the settable minimum.</summary>
        private void _TurnTo(MotionEvent e)
        {
            if (!_IsTurnable())
            {
                return;
            }

            double angle = Math.Atan2(e.GetX() - Width / 2f, Height / 2f - e.GetY()) * 180 / Math.PI;
            if (angle < 0)
            {
                angle += 360;
            }

            int temp = m_minTemp + (int)Math.Round(angle / 360 * (m_maxTemp - m_minTemp));
            _SetDesiredTemp(Math.Max(temp, m_minSettableTemp), true);
        }

        /// <summary>Keeps the temperature within the range (the highest end wins if the range is upside down).</summary>
        private void _SetDesiredTemp(int temp, bool fromUser)
        {
            int clamped = Math.Min(Math.Max(temp, m_minTemp), m_maxTemp);
            if (clamped == m_desiredTemp)
            {
                return;
            }

            m_desiredTemp = clamped;
            ProgressChanged?.Invoke(this, new SeekArcProgressChangedEventArgs(clamped, fromUser));
        }
        #endregion
    }
}
