// Stand-in for Android.Support.V4.App.FragmentPagerAdapter (Android support library): gives a view pager its pages as
// fragments, added to the pager under the tag "android:switcher:<pager id>:<position>" as Android names them.
using Android.Support.V4.View;
using Android.Views;

namespace Android.Support.V4.App
{
    public abstract class FragmentPagerAdapter : PagerAdapter
    {
        private readonly FragmentManager m_fragmentManager;

        protected FragmentPagerAdapter(FragmentManager fm)
        {
            m_fragmentManager = fm;
        }

        public abstract Fragment GetItem(int position);

        public virtual long GetItemId(int position)
        {
            return position;
        }

        internal override void InstantiateItem(ViewGroup container, int position)
        {
            var tag = "android:switcher:" + container.Id + ":" + GetItemId(position);
            if (m_fragmentManager.FindFragmentByTag(tag) == null)
            {
                var fragment = GetItem(position);
                fragment.LayoutContainer = container;
                var transaction = m_fragmentManager.BeginTransaction();
                transaction.Add(container.Id, fragment, tag);
                transaction.CommitNow();
            }
        }
    }
}
