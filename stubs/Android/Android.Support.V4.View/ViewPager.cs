// Stand-in for Android.Support.V4.View.ViewPager and PagerAdapter (Android support library): pages given by an adapter;
// the current page and its neighbours are made, and PageSelected tells when the current page changes.
using System;
using Android.Content;
using Android.Util;
using Android.Views;

namespace Android.Support.V4.View
{
    public abstract class PagerAdapter : Java.Lang.Object
    {
        public abstract int Count { get; }

        internal abstract void InstantiateItem(ViewGroup container, int position);
    }

    public class ViewPager : ViewGroup
    {
        private PagerAdapter m_adapter;
        private int m_currentItem;

        public ViewPager(Context context) : base(context)
        {
        }

        public ViewPager(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected ViewPager(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public PagerAdapter Adapter
        {
            get { return m_adapter; }
            set
            {
                m_adapter = value;
                m_currentItem = 0;
                _Populate();
            }
        }

        public int CurrentItem
        {
            get { return m_currentItem; }
            set { SetCurrentItem(value, true); }
        }

        public event EventHandler<PageSelectedEventArgs> PageSelected;

        /// <summary>
        /// smoothScroll is ignored, and pages left behind are never destroyed, unlike Android,
        /// which removes those beyond the offscreen limit.
        /// </summary>
        public void SetCurrentItem(int item, bool smoothScroll)
        {
            if (m_adapter == null || m_adapter.Count == 0)
            {
                return;
            }
            item = Math.Max(0, Math.Min(m_adapter.Count - 1, item));
            if (item == m_currentItem)
            {
                return;
            }
            m_currentItem = item;
            _Populate();
            PageSelected?.Invoke(this, new PageSelectedEventArgs(item));
        }

        /// <summary>
        /// Touches are not taken, unlike Android's ViewPager, which swipes between pages; pages
        /// change only through CurrentItem or SetCurrentItem.
        /// </summary>
        public override bool OnTouchEvent(MotionEvent e)
        {
            return false;
        }

        public override bool OnInterceptTouchEvent(MotionEvent ev)
        {
            return false;
        }

        /// <summary>Makes the current page and the one on each side (Android's default offscreen limit).</summary>
        private void _Populate()
        {
            if (m_adapter == null)
            {
                return;
            }
            for (int i = m_currentItem - 1; i <= m_currentItem + 1; i++)
            {
                if (i >= 0 && i < m_adapter.Count)
                {
                    m_adapter.InstantiateItem(this, i);
                }
            }
        }

        public class PageSelectedEventArgs : EventArgs
        {
            public PageSelectedEventArgs(int position)
            {
                Position = position;
            }

            public int Position { get; }
        }
    }
}
