/*
 * Turns fling gestures into four swipe events. The axis with the larger movement is chosen, and
 * then both the movement and the fling speed on that axis must exceed their thresholds. OnDown
 * returns true, and OnFling returns false whether or not an event was raised.
 */
using System;
using Android.Views;

namespace QuanoLin.Mobile.Infrastructure
{
    public class SwipeGestureListener : GestureListenerBase
    {
        /// <summary>
        /// Compared with the absolute distance between the fling's start and end points. The
        /// velocity threshold is compared with the absolute fling velocity on the chosen axis. Both
        /// default to 40.
        /// </summary>
        private readonly double m_swipeThreshold;
        private readonly double m_swipeVelocityThreshold;


        public SwipeGestureListener(double swipeThreshold = 40, double swipeVelocityThreshold = 40)
        {
            m_swipeThreshold = swipeThreshold;
            m_swipeVelocityThreshold = swipeVelocityThreshold;
        }

        public override bool OnDown(MotionEvent e)
        {
            return true;
        }

        /// <inheritdoc/>
        public override bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY)
        {
            try
            {
                var diffY = e2.GetY() - e1.GetY();
                var diffX = e2.GetX() - e1.GetX();
                // Example: diffX -120, diffY 30 and velocityX -900 pick the horizontal axis, pass
                // both thresholds and raise SwipeLeft. Equal distances go to the vertical branch.
                if (Math.Abs(diffX) > Math.Abs(diffY))
                {
                    if (Math.Abs(diffX) > m_swipeThreshold && Math.Abs(velocityX) > m_swipeVelocityThreshold)
                    {
                        if (diffX > 0)
                            _OnSwipeRight();
                        else
                            _OnSwipeLeft();
                    }
                }
                else
                {
                    if (Math.Abs(diffY) > m_swipeThreshold && Math.Abs(velocityY) > m_swipeVelocityThreshold)
                    {
                        // Positive diffY means the finger moved down the screen, which raises
                        // SwipeBottom.
                        if (diffY > 0)
                            _OnSwipeBottom();
                        else
                            _OnSwipeTop();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception from the fling handling or from an event subscriber is passed to
                // the ignore policy, and the method still returns false.
                ExceptionManager.ManageWith<UtilsLite.Diagnostics.IgnorePolicy>(ex);
            }
            return false;
        }

        public event EventHandler SwipeLeft;
        public event EventHandler SwipeRight;
        public event EventHandler SwipeTop;
        public event EventHandler SwipeBottom;

        /// <summary>
        /// Protected virtual so subclasses can react to a swipe or suppress the event.
        /// </summary>
        protected virtual void _OnSwipeLeft()
        {
            var h = SwipeLeft;
            h?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void _OnSwipeRight()
        {
            var h = SwipeRight;
            h?.Invoke(this, EventArgs.Empty);
        }


        protected virtual void _OnSwipeTop()
        {
            var h = SwipeTop;
            h?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void _OnSwipeBottom()
        {
            var h = SwipeBottom;
            h?.Invoke(this, EventArgs.Empty);
        }


    }
}
