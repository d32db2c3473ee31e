// Stand-in for Android.Widget's adapters (Android platform): the app's BaseAdapter<T> subclasses and ArrayAdapter give
// the rows of lists and spinners; AdapterView asks them for their views (GetView) when set and when the data change.
using System;
using System.Collections;
using Android.Content;
using Android.Views;

namespace Android.Widget
{
    public interface IAdapter
    {
        int Count { get; }
        Java.Lang.Object GetItem(int position);
        long GetItemId(int position);
        View GetView(int position, View convertView, ViewGroup parent);
    }

    public interface IListAdapter : IAdapter
    {
    }

    public interface ISpinnerAdapter : IAdapter
    {
    }

    public abstract class BaseAdapter : Java.Lang.Object, IListAdapter, ISpinnerAdapter
    {
        public abstract int Count { get; }

        public abstract Java.Lang.Object GetItem(int position);

        public abstract long GetItemId(int position);

        public abstract View GetView(int position, View convertView, ViewGroup parent);

        /// <summary>Raised by NotifyDataSetChanged; the adapter views that show this adapter rebuild their rows.</summary>
        internal event EventHandler DataSetChanged;

        public void NotifyDataSetChanged()
        {
            DataSetChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public abstract class BaseAdapter<T> : BaseAdapter
    {
        public abstract T this[int position] { get; }

        public override Java.Lang.Object GetItem(int position)
        {
            return ArrayAdapter.Wrap(this[position]);
        }
    }

    /// <summary>Rows from a list of items, each shown as a TextView with the item's ToString().</summary>
    public class ArrayAdapter : BaseAdapter
    {
        private readonly Context m_context;
        private readonly IList m_objects;

        public ArrayAdapter(Context context, int resource, IList objects)
        {
            m_context = context;
            m_objects = objects;
        }

        public ArrayAdapter(Context context, int resource) : this(context, resource, new ArrayList())
        {
        }

        public int DropDownViewResource { get; private set; }

        public override int Count
        {
            get { return m_objects.Count; }
        }

        public override Java.Lang.Object GetItem(int position)
        {
            return Wrap(m_objects[position]);
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public int GetPosition(Java.Lang.Object item)
        {
            for (int i = 0; i < m_objects.Count; i++)
            {
                if (Equals(Wrap(m_objects[i]), item))
                {
                    return i;
                }
            }
            return -1;
        }

        public void Add(Java.Lang.Object item)
        {
            m_objects.Add(item);
            NotifyDataSetChanged();
        }

        public void Clear()
        {
            m_objects.Clear();
            NotifyDataSetChanged();
        }

        public void SetDropDownViewResource(int resource)
        {
            DropDownViewResource = resource;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var view = convertView as TextView ?? new TextView(m_context);
            view.Text = GetItem(position)?.ToString();
            return view;
        }

        internal static Java.Lang.Object Wrap(object item)
        {
            if (item == null)
            {
                return null;
            }
            var javaObject = item as Java.Lang.Object;
            if (javaObject != null)
            {
                return javaObject;
            }
            var text = item as string;
            if (text != null)
            {
                return new Java.Lang.String(text);
            }
            // A number or flag goes as Java's boxed value; any other .NET object in Xamarin's wrapper, which carries it as its Instance.
            return item.GetType().IsPrimitive ? new Java.Lang.Object(item) : new Android.Runtime.JavaObject(item);
        }
    }

    public class ArrayAdapter<T> : ArrayAdapter
    {
        public ArrayAdapter(Context context, int resource, System.Collections.Generic.IList<T> objects) : base(context, resource, (IList)objects)
        {
        }
    }
}
