// Stand-in for Android.Widget's adapter views (Android platform): ListView and Spinner. Their rows are the views their
// adapter gives (GetView), rebuilt when the adapter changes; the phone taps a row (PerformItemClick) or selects one (SetSelection).
using System;
using Android.Content;
using Android.Util;
using Android.Views;
using QuanoLin.AndroidStandIn;

namespace Android.Widget
{
    public enum ScrollState
    {
        Idle = 0,
        TouchScroll = 1,
        Fling = 2,
    }

    public abstract class AdapterView : ViewGroup
    {
        private IAdapter m_adapter;
        private int m_notifiedPosition = -1;

        protected AdapterView(Context context) : base(context)
        {
        }

        protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public int Count
        {
            get { return m_adapter == null ? 0 : m_adapter.Count; }
        }

        public int SelectedItemPosition { get; private set; } = -1;

        public Java.Lang.Object SelectedItem
        {
            get { return SelectedItemPosition >= 0 && SelectedItemPosition < Count ? m_adapter.GetItem(SelectedItemPosition) : null; }
        }

        public event EventHandler<ItemClickEventArgs> ItemClick;

        public event EventHandler<ItemSelectedEventArgs> ItemSelected;

        public virtual void SetSelection(int position)
        {
            SelectedItemPosition = position;
            _NotifySelection();
        }

        /// <summary>A tap on a row: tells the ItemClick listeners.</summary>
        public bool PerformItemClick(View view, int position, long id)
        {
            if (ItemClick == null)
            {
                return false;
            }
            ItemClick(this, new ItemClickEventArgs(this, view, position, id));
            return true;
        }

        internal IAdapter RawAdapter
        {
            get { return m_adapter; }
            set
            {
                var old = m_adapter as BaseAdapter;
                if (old != null)
                {
                    old.DataSetChanged -= _Handle_Adapter_DataSetChanged;
                }
                m_adapter = value;
                var adapter = m_adapter as BaseAdapter;
                if (adapter != null)
                {
                    adapter.DataSetChanged += _Handle_Adapter_DataSetChanged;
                }
                m_notifiedPosition = -1;
                SelectedItemPosition = Count > 0 ? 0 : -1;
                _Rebuild();
                _NotifySelection();
            }
        }

        /// <summary>Whether a selection is told to ItemSelected listeners (spinners do, lists do not).</summary>
        internal virtual bool NotifiesSelection
        {
            get { return false; }
        }

        private void _Handle_Adapter_DataSetChanged(object sender, EventArgs e)
        {
            if (SelectedItemPosition >= Count)
            {
                SelectedItemPosition = Count - 1;
            }
            if (SelectedItemPosition < 0 && Count > 0)
            {
                SelectedItemPosition = 0;
            }
            _Rebuild();
            _NotifySelection();
        }

        private void _Rebuild()
        {
            RemoveAllViews();
            for (int i = 0; i < Count; i++)
            {
                // Every row is built at once, with no convertView to reuse, whereas Android's
                // lists build only the rows on screen and hand recycled rows back as convertView.
                var row = m_adapter.GetView(i, null, this);
                if (row != null)
                {
                    AddView(row);
                }
            }
        }

        /// <summary>Like Android, the selection is told after the current work, and only when it differs from the last one told.</summary>
        private void _NotifySelection()
        {
            if (!NotifiesSelection)
            {
                return;
            }
            Host.UiThread.Post(() =>
            {
                int position = SelectedItemPosition;
                // An empty adapter or an out-of-range position raises nothing here, while Android
                // reports NothingSelected when the selection becomes invalid.
                if (position == m_notifiedPosition || position < 0 || position >= Count)
                {
                    return;
                }
                m_notifiedPosition = position;
                ItemSelected?.Invoke(this, new ItemSelectedEventArgs(this, GetChildAt(position), position, m_adapter.GetItemId(position)));
            });
        }

        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(AdapterView parent, View view, int position, long id)
            {
                Parent = parent;
                View = view;
                Position = position;
                Id = id;
            }

            public AdapterView Parent { get; }

            public View View { get; }

            public int Position { get; }

            public long Id { get; }
        }

        public class ItemSelectedEventArgs : ItemClickEventArgs
        {
            public ItemSelectedEventArgs(AdapterView parent, View view, int position, long id) : base(parent, view, position, id)
            {
            }
        }
    }

    public abstract class AbsListView : AdapterView
    {
        private IOnScrollListener m_scrollListener;

        protected AbsListView(Context context) : base(context)
        {
        }

        protected AbsListView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public void SetOnScrollListener(IOnScrollListener listener)
        {
            // Only stored, never called, whereas Android's list calls OnScroll as soon as the
            // listener is set and again as it scrolls.
            m_scrollListener = listener;
        }

        public interface IOnScrollListener
        {
            void OnScroll(AbsListView view, int firstVisibleItem, int visibleItemCount, int totalItemCount);
            void OnScrollStateChanged(AbsListView view, ScrollState scrollState);
        }
    }

    public class ListView : AbsListView
    {
        public ListView(Context context) : base(context)
        {
        }

        public ListView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public IListAdapter Adapter
        {
            get { return (IListAdapter)RawAdapter; }
            set { RawAdapter = value; }
        }
    }

    public class Spinner : AdapterView
    {
        public Spinner(Context context) : base(context)
        {
        }

        public Spinner(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public ISpinnerAdapter Adapter
        {
            get { return (ISpinnerAdapter)RawAdapter; }
            set { RawAdapter = value; }
        }

        internal override bool NotifiesSelection
        {
            get { return true; }
        }

        public void SetSelection(int position, bool animate)
        {
            SetSelection(position);
        }
    }
}
