using Android.App;
using Android.Graphics;
using Android.Views;

namespace UtilsLite.Droid
{
    /// <summary>
    /// Makes the <see cref="KeyboardVisibilityDetector{TActivity}"/> of an activity.
    /// </summary>
    public static class KeyboardVisibilityDetector
    {
        /// <summary>
        /// Registers the activity as the global layout listener of its content view (the activity passes its
        /// OnGlobalLayout on to the detector) and returns the detector that tells it when the soft keyboard shows or hides.
        /// </summary>
        /// <param name="thresholdDp">how much of the window (in dp) must be covered to count as the keyboard</param>
        public static KeyboardVisibilityDetector<TActivity> Create<TActivity>(TActivity activity, int thresholdDp)
            where TActivity : Activity, IKeyboardVisibilityChangedListener, ViewTreeObserver.IOnGlobalLayoutListener
        {
            var detector = new KeyboardVisibilityDetector<TActivity>(activity, thresholdDp);
            detector.RootView.ViewTreeObserver.AddOnGlobalLayoutListener(activity);
            return detector;
        }
    }

    /// <summary>
    /// Tells an activity when the soft keyboard shows or hides: at each layout, the part of the window the
    /// keyboard covers is compared with a threshold.
    /// </summary>
    public class KeyboardVisibilityDetector<TActivity> where TActivity : Activity, IKeyboardVisibilityChangedListener
    {
        #region Fields

        private readonly TActivity m_activity;
        private readonly int m_thresholdDp;
        private bool m_keyboardVisible;

        #endregion

        internal KeyboardVisibilityDetector(TActivity activity, int thresholdDp)
        {
            m_activity = activity;
            m_thresholdDp = thresholdDp;
        }

        internal View RootView
        {
            get { return m_activity.FindViewById(global::Android.Resource.Id.Content) ?? m_activity.Window.DecorView; }
        }

        /// <summary>
        /// From the activity's OnGlobalLayout: tells the activity if the keyboard has shown or hidden since the last layout.
        /// </summary>
        public void OnGlobalLayout()
        {
            var rootView = RootView;
            var visibleFrame = new Rect();
            rootView.GetWindowVisibleDisplayFrame(visibleFrame);

            var coveredPx = rootView.RootView.Height - visibleFrame.Height();
            var thresholdPx = m_thresholdDp * m_activity.Resources.DisplayMetrics.Density;
            var keyboardVisible = coveredPx > thresholdPx;

            if (keyboardVisible == m_keyboardVisible)
            {
                return;
            }

            m_keyboardVisible = keyboardVisible;
            m_activity.OnKeyboardVisibilityChanged(keyboardVisible);
        }
    }
}
