// Stand-in for Android.Views.ViewGroup (Android platform): a view holding child views, and its layout parameters.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Util;

namespace Android.Views
{
    public class ViewGroup : View, IViewParent
    {
        private readonly List<View> m_children = new List<View>();

        public ViewGroup(Context context) : base(context)
        {
        }

        public ViewGroup(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected ViewGroup(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public int ChildCount
        {
            get { return m_children.Count; }
        }

        public View GetChildAt(int index)
        {
            return index >= 0 && index < m_children.Count ? m_children[index] : null;
        }

        public void AddView(View child)
        {
            AddView(child, -1);
        }

        public void AddView(View child, int index)
        {
            if (child.Parent != null)
            {
                // Android throws Java.Lang.IllegalStateException here rather than
                // InvalidOperationException.
                throw new InvalidOperationException("The specified child already has a parent. You must call RemoveView() on the child's parent first.");
            }
            // Any index below 0 or above the count appends here, while Android appends only for a
            // negative index and throws IndexOutOfBoundsException when the index is above the
            // child count.
            if (index < 0 || index > m_children.Count)
            {
                m_children.Add(child);
            }
            else
            {
                m_children.Insert(index, child);
            }
            child.Parent = this;
        }

        public void AddView(View child, LayoutParams layoutParams)
        {
            child.LayoutParameters = layoutParams;
            AddView(child, -1);
        }

        public void AddView(View child, int index, LayoutParams layoutParams)
        {
            child.LayoutParameters = layoutParams;
            AddView(child, index);
        }

        public void RemoveView(View child)
        {
            if (m_children.Remove(child))
            {
                child.Parent = null;
            }
        }

        public void RemoveAllViews()
        {
            foreach (var child in m_children)
            {
                child.Parent = null;
            }
            m_children.Clear();
        }

        /// <summary>Wrapping its children: as large as the largest one shown (a linear layout sums them along its orientation).</summary>
        internal override int ContentSize(bool horizontal)
        {
            int size = 0;
            foreach (var child in m_children)
            {
                if (child.Visibility != ViewStates.Gone)
                {
                    size = CombineChildSize(size, horizontal ? child.Width : child.Height, horizontal);
                }
            }
            return size;
        }

        internal virtual int CombineChildSize(int size, int childSize, bool horizontal)
        {
            return Math.Max(size, childSize);
        }

        public virtual bool OnInterceptTouchEvent(MotionEvent ev)
        {
            return false;
        }

        internal override View FindViewTraversal(int id)
        {
            if (Id == id)
            {
                return this;
            }
            foreach (var child in m_children.ToArray())
            {
                var found = child.FindViewTraversal(id);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public const int WrapContent = -2;

            public LayoutParams(int width, int height)
            {
                Width = width;
                Height = height;
            }

            public LayoutParams(LayoutParams source) : this(source.Width, source.Height)
            {
            }

            public int Width { get; set; }

            public int Height { get; set; }
        }

        public class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height)
            {
            }

            /// <summary>
            /// Only width and height are copied, even when the source is a MarginLayoutParams,
            /// whereas Android has an overload for that case which copies the margins as well.
            /// </summary>
            public MarginLayoutParams(LayoutParams source) : base(source)
            {
            }

            public int LeftMargin { get; set; }

            public int TopMargin { get; set; }

            public int RightMargin { get; set; }

            public int BottomMargin { get; set; }

            public void SetMargins(int left, int top, int right, int bottom)
            {
                LeftMargin = left;
                TopMargin = top;
                RightMargin = right;
                BottomMargin = bottom;
            }
        }
    }
}
