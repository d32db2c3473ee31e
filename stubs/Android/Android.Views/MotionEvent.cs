// Stand-in for Android.Views.MotionEvent and GestureDetector (Android platform): a touch, and the detector that turns
// touches into gestures as Android's does: a tap, a long press (the finger held still), a scroll and a fling (the finger
// moved, then lifted fast enough).
using System;
using Android.Content;
using QuanoLin.AndroidStandIn;

namespace Android.Views
{
    public enum MotionEventActions
    {
        Down = 0,
        Up = 1,
        Move = 2,
    }

    public sealed class MotionEvent : Java.Lang.Object
    {
        private readonly float m_x;
        private readonly float m_y;

        private MotionEvent(long downTime, long eventTime, MotionEventActions action, float x, float y)
        {
            DownTime = downTime;
            EventTime = eventTime;
            Action = action;
            m_x = x;
            m_y = y;
        }

        public MotionEventActions Action { get; }

        /// <summary>When the finger went down, in milliseconds.</summary>
        public long DownTime { get; }

        /// <summary>When this event happened, in milliseconds.</summary>
        public long EventTime { get; }

        public static MotionEvent Obtain(long downTime, long eventTime, MotionEventActions action, float x, float y, int metaState)
        {
            return new MotionEvent(downTime, eventTime, action, x, y);
        }

        public float GetX()
        {
            return m_x;
        }

        public float GetY()
        {
            return m_y;
        }
    }

    public class GestureDetector : Java.Lang.Object
    {
        /// <summary>Android's timeouts and thresholds (ViewConfiguration), in milliseconds and in dp.</summary>
        internal const int k_longPressTimeout = 500;
        private const float k_touchSlopDp = 8f;
        private const float k_minFlingVelocityDp = 50f;

        private readonly IOnGestureListener m_listener;
        private readonly float m_density;
        private MotionEvent m_down;
        private float m_lastX;
        private float m_lastY;
        private bool m_inTapRegion;
        private bool m_inLongPress;
        private int m_touch;

        public GestureDetector(Context context, IOnGestureListener listener)
        {
            m_listener = listener;
            var metrics = new Android.Util.DisplayMetrics();
            metrics.SetToDefaults();
            m_density = metrics.Density;
        }

        public bool OnTouchEvent(MotionEvent e)
        {
            switch (e.Action)
            {
                case MotionEventActions.Down:
                    return _Down(e);
                case MotionEventActions.Up:
                    return _Up(e);
                default:
                    return _Move(e);
            }
        }

        /// <summary>The finger down: held still for the long press timeout, it is a long press.</summary>
        private bool _Down(MotionEvent e)
        {
            m_down = e;
            m_lastX = e.GetX();
            m_lastY = e.GetY();
            m_inTapRegion = true;
            m_inLongPress = false;
            int touch = ++m_touch;
            Host.UiThread.PostDelayed(() =>
            {
                if (touch == m_touch && m_inTapRegion)
                {
                    m_inLongPress = true;
                    m_listener.OnLongPress(m_down);
                }
            }, k_longPressTimeout);
            return m_listener.OnDown(e);
        }

        /// <summary>A move beyond the touch slop is no tap any more, but a scroll (by the distance since the last one).</summary>
        private bool _Move(MotionEvent e)
        {
            if (m_down == null || m_inLongPress)
            {
                return false;
            }
            float distanceX = m_lastX - e.GetX();
            float distanceY = m_lastY - e.GetY();
            if (m_inTapRegion)
            {
                float dx = e.GetX() - m_down.GetX();
                float dy = e.GetY() - m_down.GetY();
                float slop = k_touchSlopDp * m_density;
                if (dx * dx + dy * dy <= slop * slop)
                {
                    return false;
                }
                m_inTapRegion = false;
            }
            m_lastX = e.GetX();
            m_lastY = e.GetY();
            return m_listener.OnScroll(m_down, e, distanceX, distanceY);
        }

        /// <summary>The finger up: a tap if it stayed still, a fling if it moved fast enough, nothing after a long press.</summary>
        private bool _Up(MotionEvent e)
        {
            var down = m_down;
            bool inTapRegion = m_inTapRegion;
            bool inLongPress = m_inLongPress;
            m_down = null;
            m_touch++;
            if (down == null || inLongPress)
            {
                return false;
            }
            if (inTapRegion)
            {
                return m_listener.OnSingleTapUp(e);
            }
            float seconds = Math.Max(1, e.EventTime - down.EventTime) / 1000f;
            float velocityX = (e.GetX() - down.GetX()) / seconds;
            float velocityY = (e.GetY() - down.GetY()) / seconds;
            float minVelocity = k_minFlingVelocityDp * m_density;
            if (Math.Abs(velocityX) > minVelocity || Math.Abs(velocityY) > minVelocity)
            {
                return m_listener.OnFling(down, e, velocityX, velocityY);
            }
            return false;
        }

        public interface IOnGestureListener
        {
            bool OnDown(MotionEvent e);
            bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY);
            void OnLongPress(MotionEvent e);
            bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY);
            void OnShowPress(MotionEvent e);
            bool OnSingleTapUp(MotionEvent e);
        }
    }
}
