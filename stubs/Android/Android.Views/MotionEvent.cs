// Stand-in for Android.Views.MotionEvent and GestureDetector (Android platform): a touch, and the detector that turns
// touches into gestures (here a touch down/up pair is a single tap; the phone sends taps, not swipes).
using System;
using Android.Content;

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

        private MotionEvent(MotionEventActions action, float x, float y)
        {
            Action = action;
            m_x = x;
            m_y = y;
        }

        public MotionEventActions Action { get; }

        public static MotionEvent Obtain(long downTime, long eventTime, MotionEventActions action, float x, float y, int metaState)
        {
            return new MotionEvent(action, x, y);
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
        private readonly IOnGestureListener m_listener;
        private MotionEvent m_down;

        public GestureDetector(Context context, IOnGestureListener listener)
        {
            m_listener = listener;
        }

        public bool OnTouchEvent(MotionEvent e)
        {
            switch (e.Action)
            {
                case MotionEventActions.Down:
                    m_down = e;
                    return m_listener.OnDown(e);
                case MotionEventActions.Up:
                    bool handled = m_down != null && m_listener.OnSingleTapUp(e);
                    m_down = null;
                    return handled;
                default:
                    return m_down != null && m_listener.OnScroll(m_down, e, m_down.GetX() - e.GetX(), m_down.GetY() - e.GetY());
            }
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
