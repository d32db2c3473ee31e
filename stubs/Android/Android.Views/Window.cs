// Stand-in for Android.Views.Window, IWindowManager, Display and ContextThemeWrapper (Android platform): the window of
// an activity or dialog holds its content view (under a frame with the platform id Android.Resource.Id.Content).
using System;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Widget;

namespace Android.Views
{
    public enum WindowFeatures
    {
        NoTitle = 1,
    }

    [Flags]
    public enum GravityFlags
    {
        Top = 48,
        Bottom = 80,
        Center = 17,
    }

    [Flags]
    public enum SoftInput
    {
        StateHidden = 2,
        StateVisible = 4,
        AdjustResize = 16,
        AdjustPan = 32,
    }

    public class Window : Java.Lang.Object
    {
        private readonly FrameLayout m_content;

        internal Window(Context context)
        {
            m_content = new FrameLayout(context) { Id = Android.Resource.Id.Content };
        }

        /// <summary>The window's root view: the content frame (id Android.Resource.Id.Content) with the content view in it.</summary>
        public View DecorView
        {
            get { return m_content; }
        }

        public WindowManagerLayoutParams Attributes { get; set; } = new WindowManagerLayoutParams();

        public bool RequestFeature(WindowFeatures featureId)
        {
            // Always true and with no effect, whereas Android returns whether the feature is
            // supported and throws once content has been added.
            return true;
        }

        public void SetBackgroundDrawable(Drawable drawable)
        {
        }

        public void SetGravity(GravityFlags gravity)
        {
            Attributes.Gravity = gravity;
        }

        public void SetLayout(int width, int height)
        {
            Attributes.Width = width;
            Attributes.Height = height;
        }

        /// <summary>
        /// Ignored here, while Android keeps the mode in the window's attributes.
        /// </summary>
        public void SetSoftInputMode(SoftInput mode)
        {
        }

        internal void SetContentView(LayoutInflater inflater, int layoutResID)
        {
            m_content.RemoveAllViews();
            inflater.Inflate(layoutResID, m_content, true);
        }

        internal void SetContentView(View view)
        {
            m_content.RemoveAllViews();
            m_content.AddView(view);
        }
    }

    public class WindowManagerLayoutParams : ViewGroup.LayoutParams
    {
        public WindowManagerLayoutParams() : base(MatchParent, MatchParent)
        {
        }

        public GravityFlags Gravity { get; set; }

        /// <summary>
        /// Copies only width, height and gravity and returns nothing, whereas Android's CopyFrom
        /// copies the other fields too and returns a mask of the changes.
        /// </summary>
        public void CopyFrom(WindowManagerLayoutParams other)
        {
            Width = other.Width;
            Height = other.Height;
            Gravity = other.Gravity;
        }
    }

    public interface IWindowManager
    {
        Display DefaultDisplay { get; }
    }

    internal sealed class WindowManagerImpl : Java.Lang.Object, IWindowManager
    {
        public Display DefaultDisplay { get; } = new Display();
    }

    /// <summary>The phone's screen: 1080 x 1920 pixels at 420 dpi.</summary>
    public sealed class Display : Java.Lang.Object
    {
        internal Display()
        {
        }

        public void GetMetrics(DisplayMetrics outMetrics)
        {
            outMetrics.SetToDefaults();
        }
    }

    public class ContextThemeWrapper : ContextWrapper
    {
        public ContextThemeWrapper()
        {
        }

        public ContextThemeWrapper(Context baseContext, int themeResId)
        {
            // The theme resource is ignored, while Android applies it as this context's theme.
            BaseContext = baseContext;
        }

        protected ContextThemeWrapper(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>The context this one wraps (null for activities).</summary>
        internal Context BaseContext { get; }
    }

    public sealed class ViewTreeObserver : Java.Lang.Object
    {
        private readonly System.Collections.Generic.List<IOnGlobalLayoutListener> m_listeners = new System.Collections.Generic.List<IOnGlobalLayoutListener>();

        internal ViewTreeObserver()
        {
        }

        /// <summary>The stand-in makes no layout passes, so the listeners are kept and not called.</summary>
        public void AddOnGlobalLayoutListener(IOnGlobalLayoutListener listener)
        {
            m_listeners.Add(listener);
        }

        public void RemoveOnGlobalLayoutListener(IOnGlobalLayoutListener listener)
        {
            m_listeners.Remove(listener);
        }

        public interface IOnGlobalLayoutListener
        {
            void OnGlobalLayout();
        }
    }
}
