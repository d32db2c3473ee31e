// Stand-in for Android.Views.View (Android platform): a plain object with the state the app sets and reads (id, tag,
// visibility, enabled, layout parameters...), the size a layout pass gives it, and the events it listens to (Click,
// LongClick, Touch) with the touches that raise them; it draws nothing.
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Util;
using Android.Views.Animations;
using QuanoLin.AndroidStandIn;

namespace Android.Views
{
    public enum ViewStates
    {
        Visible = 0,
        Invisible = 4,
        Gone = 8,
    }

    public interface IViewParent
    {
        IViewParent Parent { get; }
    }

    public class View : Java.Lang.Object
    {
        private static readonly IBinder ms_windowToken = new Binder();
        private IOnClickListener m_onClickListener;
        private EventHandler m_click;
        private IOnTouchListener m_onTouchListener;
        private ViewTreeObserver m_viewTreeObserver;
        private int m_press;
        private bool m_pressed;
        private bool m_longClicked;

        public View(Context context)
        {
            Context = context;
        }

        public View(Context context, IAttributeSet attrs) : this(context)
        {
        }

        protected View(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        #region State
        public Context Context { get; private set; }

        public Android.Content.Res.Resources Resources
        {
            get { return Context != null ? Context.Resources : Android.Content.Res.Resources.Shared; }
        }

        public virtual int Id { get; set; } = -1;

        public Java.Lang.Object Tag { get; set; }

        public virtual ViewStates Visibility { get; set; }

        public virtual bool Enabled { get; set; } = true;

        public bool Clickable { get; set; }

        public float Alpha { get; set; } = 1f;

        public IViewParent Parent { get; internal set; }

        public ViewGroup.LayoutParams LayoutParameters { get; set; }

        public Drawable Background { get; set; }

        /// <summary>The width a layout pass gives it (see _Size).</summary>
        public int Width
        {
            get { return _Size(true); }
        }

        /// <summary>The height a layout pass gives it (see _Size).</summary>
        public int Height
        {
            get { return _Size(false); }
        }

        public float X { get; set; }

        public float Y { get; set; }

        public Animation Animation { get; private set; }

        public IBinder WindowToken
        {
            get { return ms_windowToken; }
        }

        public ViewTreeObserver ViewTreeObserver
        {
            get { return m_viewTreeObserver ?? (m_viewTreeObserver = new ViewTreeObserver()); }
        }

        public bool IsFocused { get; private set; }

        /// <summary>Set by the inflater when the view comes from a layout file (the app and the phone do not need it).</summary>
        internal void SetContext(Context context)
        {
            Context = context;
        }
        #endregion

        #region Size (what a layout pass gives; nothing is drawn, so there is no padding)
        /// <summary>The size of a view's content when it wraps it: a line of text or an icon, 48dp (a group sums or spans its children).</summary>
        internal virtual int ContentSize(bool horizontal)
        {
            return (int)(48 * _Density() + 0.5f);
        }

        /// <summary>
        /// The size in one direction: that of the layout parameters; for match_parent the room the parent gives, for wrap_content
        /// (or no parameters) the content's within that room. A view out of any parent is the window's root: the whole screen.
        /// </summary>
        private int _Size(bool horizontal)
        {
            int size = _ParamSize(horizontal);
            if (size >= 0)
            {
                return size;
            }
            int room = _Room(horizontal);
            return Parent == null || size == ViewGroup.LayoutParams.MatchParent ? room : Math.Min(ContentSize(horizontal), room);
        }

        /// <summary>The room the parent gives: its size when it is set, else (it matches or wraps) the room it is given; the screen at the root.</summary>
        private int _Room(bool horizontal)
        {
            var parent = Parent as View;
            if (parent == null)
            {
                var metrics = new DisplayMetrics();
                metrics.SetToDefaults();
                return horizontal ? metrics.WidthPixels : metrics.HeightPixels;
            }
            int size = parent._ParamSize(horizontal);
            return size >= 0 ? size : parent._Room(horizontal);
        }

        private int _ParamSize(bool horizontal)
        {
            var p = LayoutParameters;
            return p == null ? ViewGroup.LayoutParams.WrapContent : horizontal ? p.Width : p.Height;
        }

        private static float _Density()
        {
            var metrics = new DisplayMetrics();
            metrics.SetToDefaults();
            return metrics.Density;
        }
        #endregion

        #region Events
        /// <summary>A click listener makes the view clickable, as Android's setOnClickListener does.</summary>
        public event EventHandler Click
        {
            add
            {
                m_click += value;
                Clickable = true;
            }
            remove { m_click -= value; }
        }

        public event EventHandler<LongClickEventArgs> LongClick;

        public event EventHandler<TouchEventArgs> Touch;

        public void SetOnClickListener(IOnClickListener listener)
        {
            m_onClickListener = listener;
            Clickable |= listener != null;
        }

        public void SetOnTouchListener(IOnTouchListener listener)
        {
            m_onTouchListener = listener;
        }

        /// <summary>A tap: tells the click listeners (as Android's performClick does).</summary>
        public virtual bool PerformClick()
        {
            bool handled = false;
            if (m_onClickListener != null)
            {
                m_onClickListener.OnClick(this);
                handled = true;
            }
            if (m_click != null)
            {
                m_click(this, EventArgs.Empty);
                handled = true;
            }
            return handled;
        }

        public bool PerformLongClick()
        {
            var args = new LongClickEventArgs(true);
            LongClick?.Invoke(this, args);
            return LongClick != null && args.Handled;
        }

        /// <summary>A touch: the touch listener first, then OnTouchEvent.</summary>
        public bool DispatchTouchEvent(MotionEvent e)
        {
            if (m_onTouchListener != null && m_onTouchListener.OnTouch(this, e))
            {
                return true;
            }
            if (Touch != null)
            {
                var args = new TouchEventArgs(true, e);
                Touch(this, args);
                if (args.Handled)
                {
                    return true;
                }
            }
            return OnTouchEvent(e);
        }

        /// <summary>
        /// As Android's: a view that can be clicked or long-clicked takes the touch (a disabled one takes it and does nothing);
        /// the finger held down for the long press timeout long-clicks it, lifted before (and within the view) clicks it.
        /// </summary>
        public virtual bool OnTouchEvent(MotionEvent e)
        {
            if (!Clickable && LongClick == null)
            {
                return false;
            }
            if (!Enabled)
            {
                return true;
            }
            switch (e.Action)
            {
                case MotionEventActions.Down:
                    int press = ++m_press;
                    m_pressed = true;
                    m_longClicked = false;
                    if (LongClick != null)
                    {
                        Host.UiThread.PostDelayed(() =>
                        {
                            if (press == m_press && m_pressed)
                            {
                                m_longClicked = PerformLongClick();
                            }
                        }, GestureDetector.k_longPressTimeout);
                    }
                    break;
                case MotionEventActions.Move:
                    if (e.GetX() < 0 || e.GetY() < 0 || e.GetX() >= Width || e.GetY() >= Height)
                    {
                        m_pressed = false;
                    }
                    break;
                case MotionEventActions.Up:
                    bool click = m_pressed && !m_longClicked;
                    m_pressed = false;
                    m_press++;
                    if (click)
                    {
                        PerformClick();
                    }
                    break;
            }
            return true;
        }
        #endregion

        #region Finding views
        public View FindViewById(int id)
        {
            return FindViewTraversal(id);
        }

        public T FindViewById<T>(int id) where T : View
        {
            return (T)FindViewById(id);
        }

        internal virtual View FindViewTraversal(int id)
        {
            return Id == id ? this : null;
        }
        #endregion

        #region Drawing (nothing is drawn)
        public void SetBackgroundColor(Color color)
        {
            Background = new ColorDrawable(color);
        }

        public void SetBackgroundResource(int resid)
        {
            Background = new Drawable { ResourceId = resid };
        }

        public void SetBackgroundDrawable(Drawable background)
        {
            Background = background;
        }

        public void SetPadding(int left, int top, int right, int bottom)
        {
        }

        public void SetX(float x)
        {
            X = x;
        }

        public void SetY(float y)
        {
            Y = y;
        }

        public void StartAnimation(Animation animation)
        {
            Animation = animation;
        }

        public void ClearAnimation()
        {
            Animation = null;
        }

        /// <summary>Places the view (nothing is drawn, so only X and Y are kept).</summary>
        public void Layout(int l, int t, int r, int b)
        {
            X = l;
            Y = t;
        }

        public void RequestLayout()
        {
        }

        public void Invalidate()
        {
        }

        public bool RequestFocus()
        {
            IsFocused = true;
            return true;
        }

        /// <summary>The root of the view's tree (the window's content frame when the view is on screen).</summary>
        public View RootView
        {
            get
            {
                View view = this;
                while (view.Parent is View)
                {
                    view = (View)view.Parent;
                }
                return view;
            }
        }

        /// <summary>The part of the window not covered by the (never shown) soft keyboard: the whole screen.</summary>
        public void GetWindowVisibleDisplayFrame(Rect outRect)
        {
            var metrics = new DisplayMetrics();
            metrics.SetToDefaults();
            outRect.Set(0, 0, metrics.WidthPixels, metrics.HeightPixels);
        }

        public void GetLocationInWindow(int[] location)
        {
            location[0] = (int)X;
            location[1] = (int)Y;
        }
        #endregion

        #region Nested types
        public interface IOnClickListener
        {
            void OnClick(View v);
        }

        public interface IOnTouchListener
        {
            bool OnTouch(View v, MotionEvent e);
        }

        public class TouchEventArgs : EventArgs
        {
            public TouchEventArgs(bool handled, MotionEvent e)
            {
                Handled = handled;
                Event = e;
            }

            public bool Handled { get; set; }

            public MotionEvent Event { get; }
        }

        public class LongClickEventArgs : EventArgs
        {
            public LongClickEventArgs(bool handled)
            {
                Handled = handled;
            }

            public bool Handled { get; set; }
        }

        private sealed class Binder : IBinder
        {
        }
        #endregion
    }
}
