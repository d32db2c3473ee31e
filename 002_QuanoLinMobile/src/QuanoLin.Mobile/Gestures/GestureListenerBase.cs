/*
 * Gives gesture callbacks a default of doing nothing and returning false, except that a single
 * tap-up and a long press are passed on as the SingleTapUp and LongPress events, carrying the
 * motion event. Subclasses override only the callbacks they need.
 */
using System;
using Android.Views;
using UtilsLite;
using UtilsLite.Diagnostics;

namespace QuanoLin.Mobile.Infrastructure
{
    public abstract class GestureListenerBase : DiagnosableObject
    {
        /// <inheritdoc/>
        public virtual bool OnDown(MotionEvent e)
        {
            // SwipeGestureListener overrides this to return true.
            return false;
        }

        /// <inheritdoc/>
        public virtual bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY)
        {
            return false;
        }

        /// <inheritdoc/>
        public virtual bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY)
        {
            return false;
        }

        /// <inheritdoc/>
        public virtual void OnShowPress(MotionEvent e) { }

        /// <inheritdoc/>
        public virtual bool OnSingleTapUp(MotionEvent e)
        {
            // Copying the handler to a local means an unsubscribe from another thread cannot null
            // it between the check and the call. The tap is still reported as unconsumed, even
            // when handlers ran.
            var h = SingleTapUp;
            h?.Invoke(this, new EventArgs<MotionEvent>(e));
            return false;
        }

        /// <inheritdoc/>
        public virtual void OnLongPress(MotionEvent e)
        {
            var h = LongPress;
            h?.Invoke(this, new EventArgs<MotionEvent>(e));
        }

        public event EventHandler<EventArgs<MotionEvent>> SingleTapUp;
        public event EventHandler<EventArgs<MotionEvent>> LongPress;


    }
}
