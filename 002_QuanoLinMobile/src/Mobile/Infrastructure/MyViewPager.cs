using System;
using System.Threading.Tasks;
using Android.Content;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V4.View;
using Android.Util;
using Android.Views;
using UtilsLite.Diagnostics;

namespace QuanoLin.Mobile.Infrastructure
{
    /// <summary>
    /// Custom View Pager 
    /// </summary>
    public class MyViewPager : ViewPager
    {
        /// <summary>
        /// The View Pager xml id defined in Layout
        /// </summary>
        private readonly int m_viewPagerId;

        /// <summary>
        /// Constructor for java instantion
        /// </summary>
        public MyViewPager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>
        /// Constructor for code instantiation
        /// </summary>
        public MyViewPager(Context context) : base(context) { }

        /// <summary>
        /// Constructor for xml instantiation
        /// </summary>
        public MyViewPager(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            // Reads android:id from the layout. -1 means the XML declares no id and fails the
            // precondition.
            m_viewPagerId = attrs.GetAttributeResourceValue("http://schemas.android.com/apk/res/android", "id", -1);
            Check.That<PreCondition>().WithId("160504114730").IsTrue(m_viewPagerId != -1);
        }

        /// <summary>
        /// Gets the Fragment tag for an index
        /// </summary>
        private string _FragmentTag(int index)
        {
            // Builds the same tag FragmentPagerAdapter gives the fragments it adds, from this
            // view's Id and the item id. Lookups only hit when item ids equal positions. With Id
            // 2131 and index 3 the tag is "android:switcher:2131:3".
            return "android:switcher:" + Id + ":" + index;
        }

        /// <summary>
        /// Gets the SupportFragmentManager
        /// </summary>
        public FragmentManager SupportFragmentManager {
            // Context must be a FragmentActivity, or the cast throws.
            get { return ((FragmentActivity) Context).SupportFragmentManager; }
        }

        /// <summary>
        /// Gets The current fragment
        /// </summary>
        public Fragment CurrentFragment()
        {
            // Returns null when the page at CurrentItem has no fragment in the manager yet.
            string tag = _FragmentTag(CurrentItem);
            return SupportFragmentManager.FindFragmentByTag(tag);
        }

        /// <summary>
        /// Gets a fragment at the specified index
        /// </summary>
        public Fragment FragmentAtIndex(int index)
        {
            string tag = _FragmentTag(index);
            return SupportFragmentManager.FindFragmentByTag(tag);
        }

        /// <summary>
        /// Sets the current item to a fragment of type T
        /// </summary>
        /// <param name="smoothScroll">If set to <c>true</c>, do a smooth scroll from current page.</param>
        public int SetCurrentItem<T>(bool smoothScroll = true) where T : Fragment
        {
            // A null adapter also fails this cast and throws.
            MyPagerAdapter myAdapter = Adapter as MyPagerAdapter;
            if (myAdapter == null) {
                throw new InvalidOperationException("Current Adapter doesn't support this method");
            }

            int index = myAdapter.IndexOf<T>();
            // -1 means no page of type T, and the pager is left where it is.
            if (index < 0) {
                return -1;
            }
            else {
                this.SetCurrentItem(index, smoothScroll);
                return index;
            }
        }

        /// <summary>
        /// Sets the current item to a fragment with the specific name
        /// </summary>
        /// <param name="fragmentName">The fragment name.</param>
        /// <param name="smoothScroll">If set to <c>true</c> smooth scroll.</param>
        public int SetCurrentItem(string fragmentName, bool smoothScroll = true)
        {
            // With trim, whitespace-only names are rejected too.
            Check.That<PreCondition>().WithId("160512085625")
                .IsNotNullOrEmpty(fragmentName, trim: true);

            MyPagerAdapter myAdapter = Adapter as MyPagerAdapter;
            if (myAdapter == null) {
                throw new InvalidOperationException("Current Adapter doesn't support this method");
            }

            int index = myAdapter.IndexOf(fragmentName);
            if (index < 0) {
                return -1;
            }
            else {
                this.SetCurrentItem(index, smoothScroll);
                return index;
            }
        }

        /// <summary>
        /// Navigates to the specified index
        /// </summary>
        public async Task NavigateTo(int index) {
            // Only the lower bound is checked here.
            Check.That<PreCondition>().WithId("160512085528")
                .IsTrue(index >= 0);

            // Moves one page per step rather than jumping, so each page in between is shown. A
            // jump of 3 pages takes about 1.5 s.
            while (true) {
                // Stops early when the current page has no fragment, which also ends the loop if
                // no adapter fragments exist.
                if (CurrentFragment() == null)
                    break;

                int curIndex = this.CurrentItem;
                if (curIndex == index)
                    break;

                if (curIndex < index)
                    this.SetCurrentItem(curIndex + 1, true);
                else
                    this.SetCurrentItem(curIndex - 1, true);

                // Gives the smooth scroll time to run before CurrentItem is read again.
                await Task.Delay(500);
            }
        }

        /// <summary>
        /// Navigates to the first occurance of the Fragment
        /// </summary>
        public async Task NavigateTo<T>() where T : Fragment {
            MyPagerAdapter myAdapter = Adapter as MyPagerAdapter;
            if (myAdapter == null) {
                throw new InvalidOperationException("Current Adapter doesn't support this method");
            }

            int index = myAdapter.IndexOf<T>();
            // Unknown types return without moving or throwing.
            if (index == -1)
                return;

            await NavigateTo(index);
        }

        /// <summary>
        /// Navigates to the first occurance of the Fragment
        /// </summary>
        public async Task NavigateTo(string fragmentName) {
            Check.That<PreCondition>().WithId("160512085645")
                .IsNotNullOrEmpty(fragmentName, trim: true);

            MyPagerAdapter myAdapter = Adapter as MyPagerAdapter;
            if (myAdapter == null) {
                throw new InvalidOperationException("Current Adapter doesn't support this method");
            }

            int index = myAdapter.IndexOf(fragmentName);
            if (index == -1)
                return;

            await NavigateTo(index);
        }

        /// <summary>
        /// Override this method to intercept touch events
        /// </summary>
        public override bool OnInterceptTouchEvent(MotionEvent ev)
        {
            // Returning false keeps the pager from taking the gesture away from child views.
            if (SwipeDisabled)
            {
                return false;
            }
            return base.OnInterceptTouchEvent(ev);
        }

        /// <summary>
        /// Override this method to disable user OnTouch event
        /// </summary>
        public override bool OnTouchEvent(MotionEvent e)
        {
            // Only user swipes are blocked. SetCurrentItem and NavigateTo still change pages.
            if (SwipeDisabled) {
                return false;
            }
            return base.OnTouchEvent(e);
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="T:QuanoLin.Mobile.Infrastructure.MyViewPager"/> swipe disabled.
        /// </summary>
        public bool SwipeDisabled { get; set; }
    }
}
