/*
 * A full-screen Android dialog lists times supplied by a TimeListAdapter and reports the one the
 * user taps. The adapter, title and callback are set from outside through the constructor, the
 * Adapter property, SetMyTitle and SetCallBack. OnCreate builds the views, attaches the current
 * adapter to the list and wires the item click and cancel button. Title and adapter can be set
 * before or after OnCreate. Their setters store the value and push it to a view only once that
 * view exists, and OnCreate applies whatever was stored before it. A tap stores the chosen time in
 * SelectedTime, passes it to the callback when the adapter yields a value, and then dismisses the
 * dialog.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Graphics.Drawables;
using QuanoLin.Mobile.Infrastructure;
using UtilsLite.Diagnostics;


namespace QuanoLin.Mobile.SlpTimeProgramming
{
    /// <summary>
    /// A Dialog asking the user to select a time
    /// </summary> 
    public class TimeListDialog : Dialog
    {
        #region · Fields ·
        private EventHandler<TimeSetEventArgs> m_callBack = null;
        /// <summary>
        /// Stays null until the Adapter property is set. EnsureVisible and item clicks both read
        /// it.
        /// </summary>
        private TimeListAdapter m_adapter = null;
        private string m_title = null;
        /// <summary>
        /// The widget listing the times
        /// </summary>
        private ListView m_listView = null;
        /// <summary>
        /// The widget holding the title.
        /// </summary>
        private TextView m_titleView = null;
        #endregion

        #region · Construction ·
        public TimeListDialog(Context context, EventHandler<TimeSetEventArgs> callBack, string title) : base(context)
        {
            Check.That<PreCondition>().WithId(id: "710201000429").IsNotNull(context)
                 .WithId(id: "710201000430").IsNotNullOrEmpty(title);
            m_callBack = callBack;
            m_title = title;
        }
        #endregion

        #region PublicAPI
        #region SetMyTitle
        public void SetMyTitle(string title)
        {
            m_title = title;
            // m_titleView is only created in OnCreate. Before that, the title is just stored, and
            // OnCreate applies it.
            if (m_titleView != null)
            {
                m_titleView.Text = m_title;
            }
        }
        #endregion
        #region EnsureVisible
        public void EnsureVisible(TimeSpan time)
        {
            var selectedIndex = m_adapter.GetIndexOf(time);
            // An index of -1 from the adapter leaves the scroll position unchanged.
            if (selectedIndex != -1)
            {
                _SetListViewIndex(m_listView, selectedIndex);
            }
        }
        #endregion
        #region UpdateMyTitle
        /// <summary>
        /// Updates the title with the content of the title object.
        /// </summary>
        public void UpdateMyTitle()
        {
            if (m_titleView != null)
            {
                m_titleView.Text = m_title;
            }
        }
        #endregion
        #endregion

        #region · Helpers ·
        #region _SetListViewIndex
        private static void _SetListViewIndex(ListView listView, int index)
        {
            // Selects the row before the target so one row shows above it, clamped at the first
            // row. For example, index 5 selects row 4 and index 0 selects row 0.
            listView.SetSelection(index - 1 < 0 ? 0 : index - 1);
        }
        #endregion
        #endregion

        #region · Events Handlers ·
        #region _Handle_ListView_ItemClick
        private void  _Handle_ListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // The adapter indexer yields a nullable time. A position without a time leaves
            // SelectedTime null and skips the callback, but the dialog is still dismissed.
            SelectedTime = m_adapter[e.Position];
            if (SelectedTime != null)
            {
                m_callBack(this, new TimeSetEventArgs(SelectedTime.Value));
            }
            Dismiss();
        }
        #endregion
        #endregion

        #region · Dialog Overrides ·
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // Window features must be requested before SetContentView, otherwise Android throws.
            Window.RequestFeature(WindowFeatures.NoTitle);

            SetContentView(Resource.Layout.dialog);
      
            // set the background color of the window
            Window.SetBackgroundDrawable(new ColorDrawable(new Color(red: 159, green: 168, blue: 174)));
      
            // make the dialog fill the screen
            var layoutParams = new WindowManagerLayoutParams();
            // Starts from the window's current attributes so that only width, height and gravity
            // change.
            layoutParams.CopyFrom(Window.Attributes);
            layoutParams.Width = ViewGroup.LayoutParams.MatchParent;
            layoutParams.Height = ViewGroup.LayoutParams.MatchParent;
            layoutParams.Gravity = GravityFlags.Top;
            Window.Attributes = layoutParams;

            // The time list layout is inflated straight into the dialog_root container of the
            // dialog layout.
            var view = LayoutInflater.Inflate(Resource.Layout.time_list, base.FindViewById<LinearLayout>(Resource.Id.dialog_root), attachToRoot: true);

            m_listView = view.FindViewById<ListView>(Resource.Id.time_selector_list);
            // m_adapter may still be null here. The Adapter setter attaches the list later once it
            // is assigned.
            m_listView.Adapter = m_adapter;

            var cancelButton = base.FindViewById<Button>(Resource.Id.cancel_button);
            m_titleView = base.FindViewById<TextView>(Resource.Id.title);
            m_titleView.Text = m_title;

            FontManager.Current.SetTypeface(m_titleView);
            FontManager.Current.SetTypeface(cancelButton);

            m_listView.ItemClick += _Handle_ListView_ItemClick;
            // Cancel goes through OnBackPressed, so it behaves like the back key, which cancels
            // the dialog.
            cancelButton.Click += (o, e) => { OnBackPressed(); };
        }
        #endregion

        #region · Facilities ·
        public void SetCallBack(EventHandler<TimeSetEventArgs> callBack)
        {
            m_callBack = callBack;
        }

        /// <summary>
        /// Get the selected time. This will return null if no time was selected.
        /// </summary>
        public TimeSpan? SelectedTime { get; private set; }

        public TimeListAdapter Adapter
        {
            get => m_adapter;

            set
            {
                m_adapter = value;
                // The adapter receives this dialog as its context. A null value would fail here.
                value.Context = this;
                if (m_listView != null)
                {
                    m_listView.Adapter = m_adapter;
                }
            }
        }
        #endregion
    }
}
