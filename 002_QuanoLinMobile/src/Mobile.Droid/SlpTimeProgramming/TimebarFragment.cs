/*
 * Draws one day's heating plan as a bar of eight three-hour segments. Each segment is a
 * LinearLayout filled with coloured views whose layout weights measure time in ticks. OnCreateView
 * resets the state and pairs each segment's start hour with its layout. Redraw then turns a
 * DailyPlan into SegmentItem lists through _BuildDataSource and rebuilds only the segments whose
 * items changed. Touches on the bar pass through a GestureDetector to a SwipeGestureListener. Its
 * tap, long press and swipe events are re-raised as Click, LongClick, SwipeBack and SwipeForward.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using BrineNex.Common.TimeProg;
using QuanoLin.Mobile.Infrastructure;
using UtilsLite;
using UtilsLite.Diagnostics;

namespace QuanoLin.Mobile.SlpTimeProgramming
{
    /// <summary>
    /// Fragment showing the time bar, i.e. times when the heater is set to comfort or economy
    /// </summary>
    [Register("SyvonoAtlantic.Mobile.SlpTimeProgramming.TimebarFragment")]
    public class TimebarFragment : FragmentBase, View.IOnTouchListener, GestureDetector.IOnGestureListener
    {
        /// <summary>
        /// One coloured run inside a segment: its weight and whether it is comfort or economy. It
        /// has value equality so that Redraw can compare old and new lists item by item.
        /// </summary>
        public class SegmentItem
        {
            #region · Fields ·
            private readonly int m_weight;
            private readonly bool m_isComfort;
            #endregion

            #region · Constructor ·
            /// <exception cref="PreCondition">Precondition failed.
            ///Raised when the weight is lower than 1 or greater than 18.
            ///Id = 160718123626</exception>
            public SegmentItem(int weight, bool isComfort)
            {
                Check.That<PreCondition>()
                     .WithId(id: "160718123626")
                     .IsTrue(weight is >= 1 and <= 18);

                m_weight = weight;
                m_isComfort = isComfort;
            }
            #endregion

            #region · Properties ·
            public int Weight => m_weight;

            public bool IsComfort => m_isComfort;
            #endregion

            #region Equals
            public override bool Equals(object obj)
            {
                if (obj is not SegmentItem other)
                {
                    return false;
                }
                return Equals(other);
            }

            public bool Equals(SegmentItem other)
            {
                return (m_weight == other.m_weight) && (m_isComfort == other.m_isComfort);
            }

            public override int GetHashCode()
            {
                unchecked
                {
                    // Multiplies the weight by 397 and mixes in the flag's hash. unchecked lets
                    // the multiplication wrap instead of throwing.
                    return (m_weight*397) ^ m_isComfort.GetHashCode();
                }
            }
            #endregion
        }

        #region · Fields ·
        private View m_viewMain;
        private GestureDetector m_gestureDetector;
        private readonly SwipeGestureListener m_gestureListener = new SwipeGestureListener(40d, 40d);
        /// <summary>
        /// Pairs each segment's start time with its layout, in order from 0h to 21h. It is filled
        /// in OnCreateView, and its count bounds the loop in Redraw.
        /// </summary>
        private readonly List<Tuple<TimeSpan, LinearLayout>> m_segments = new List<Tuple<TimeSpan, LinearLayout>>();

        /// <summary>
        /// Holds one item list per segment, at the same index as in m_segments.
        /// </summary>
        private List<List<SegmentItem>> m_dataSource = new List<List<SegmentItem>>();
        #endregion

        #region · Constructor ·
        public TimebarFragment()
        {
            m_gestureListener.SingleTapUp += _Handle_GestureListener_SingleTapUp;
            m_gestureListener.LongPress += _Handle_GestureListener_LongPress;
            m_gestureListener.SwipeRight += _Handle_GestureListener_SwipeRight;
            m_gestureListener.SwipeLeft += _Handle_GestureListener_SwipeLeft;
            // Eight placeholders, each a single economy run of weight 12, so Redraw always has old
            // data to compare against.
            for (int i = 0; i < 8; i++)// all display segments are disabled by default
            {
                m_dataSource.Add(new List<SegmentItem> {new(weight: 12, isComfort: false)});
            }
        }
        #endregion

        #region PublicAPI
        #region NewInstance
        /// <summary>
        /// Returns new instance of TimeBar.
        /// </summary>
        public static TimebarFragment NewInstance(TimeSpan tick, DayOfWeek dayOfWeek)
        {
            var frag = new TimebarFragment();

            var args = new Bundle();
            // The tick is stored as whole minutes in the fragment arguments. The Tick property
            // reads it back as an int of minutes, which _BuildDataSource divides by.
            args.PutInt(key: "Tick", value: ((int) tick.TotalMinutes));
            args.PutInt(key: "DayOfWeek", value: ((int) dayOfWeek));
            frag.Arguments = args;

            return frag;
        }
        #endregion

        #region Properties
        public int Tick => Arguments.GetInt(key: "Tick");
        public DayOfWeek DayOfWeek => ((DayOfWeek) Arguments.GetInt(key: "DayOfWeek"));
        #endregion

        #region Redraw
        /// <summary>
        /// Rebuilds the timebar to match the new daily plan.
        /// </summary>
        /// <exception cref="PreCondition">Precondition failed.
        ///Raised when <paramref name="dailyPlan"/> is null.
        ///Id = 710201000421</exception>
        public void Redraw(DailyPlan dailyPlan)
        {
            Check.That<PreCondition>().WithId(id: "710201000421").IsNotNull(dailyPlan);

            // Before OnCreateView there are no segment layouts, so the call does nothing and the
            // plan is not kept.
            if (m_viewMain == null)
            {
                return;
            }

            // Copies the old lists before the field is replaced, so each segment can be compared
            // with its previous contents.
            var oldDataSource = m_dataSource.ToArray();
            m_dataSource = _BuildDataSource(dailyPlan);

            var N = m_segments.Count;
            for (int i = 0; i < N; i++)
            {
                var oldSegment = oldDataSource[i];
                var segment = m_dataSource[i];

                // Only does the redraw if the segments are different
                if (oldSegment.SequenceEqual(segment))
                {
                    continue;
                }

                var linearLayout = m_segments[i].Item2;

                linearLayout.RemoveAllViews();

                foreach (var item in segment)
                {
                    // Runs are added in the order of the plan's slices, and each takes its
                    // weighted share of the segment width.
                    linearLayout.AddView(_CreateView(item.Weight, item.IsComfort));
                }
            }
        }
        #endregion
        #endregion

        #region · Events ·
        /// <summary>
        /// new hides the base class member named Click.
        /// </summary>
        public new event EventHandler Click;

        public event EventHandler LongClick;

        public event EventHandler SwipeBack;

        public event EventHandler SwipeForward;
        #endregion

        #region · Events handlers ·
        #region OnTouch
        public bool OnTouch(View v, MotionEvent e)
        {
            // The detector was created in OnCreateView with this fragment as its listener, so the
            // IOnGestureListener methods below receive its gestures.
            return m_gestureDetector.OnTouchEvent(e);
        }
        #endregion

        #region _Handle_GestureListener_LongPress
        private void  _Handle_GestureListener_LongPress(object sender, EventArgs<MotionEvent> e)
        {
            LongClick?.Invoke(this, System.EventArgs.Empty);
        }
        #endregion

        #region _Handle_GestureListener_SingleTapUp
        private void  _Handle_GestureListener_SingleTapUp(object sender, EventArgs<MotionEvent> e)
        {
            Click?.Invoke(this, EventArgs.Empty);
        }
        #endregion

        #region _Handle_GestureListener_SwipeRight
        private void _Handle_GestureListener_SwipeRight(object sender, EventArgs e)
        {
            SwipeBack?.Invoke(this, EventArgs.Empty);
        }
        #endregion

        #region _Handle_GestureListener_SwipeLeft
        private void _Handle_GestureListener_SwipeLeft(object sender, EventArgs e)
        {
            SwipeForward?.Invoke(this, EventArgs.Empty);
        }
        #endregion
        #endregion

        #region · IOnGestureListener ·
        public bool OnDown(MotionEvent e)
		{
            // Each gesture callback forwards to the SwipeGestureListener, which raises the events
            // handled above.
            return m_gestureListener.OnDown(e);
        }

        public bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY)
        {
            return m_gestureListener.OnFling(e1, e2, velocityX, velocityY);
        }

        public void OnLongPress(MotionEvent e)
        {
            m_gestureListener.OnLongPress(e);
        }

        public bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY)
        {
            return m_gestureListener.OnScroll(e1, e2, distanceX, distanceY);
        }

        public void OnShowPress(MotionEvent e)
        {
            m_gestureListener.OnShowPress(e);
        }

        public bool OnSingleTapUp(MotionEvent e)
        {
            return m_gestureListener.OnSingleTapUp(e);
        }
        #endregion

        #region · FragmentBase overrides ·
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // attachToRoot is false because the fragment host adds the returned view to the
            // container itself.
            m_viewMain = inflater.Inflate(resource: Resource.Layout.timebar, root: container, attachToRoot: false);

            m_gestureDetector = new GestureDetector(Activity, this);
            m_viewMain.SetOnTouchListener(this);

            m_segments.Clear();
            // A recreated view starts again from eight placeholders, so the next Redraw rebuilds
            // every segment that differs from them.
            m_dataSource = Enumerable.Range(0, 8).Select(_ => new List<SegmentItem> {new(weight: 12, isComfort: false)}).ToList();

            m_segments.Add(new Tuple<TimeSpan, LinearLayout>(TimeSpan.FromHours(0), m_viewMain.FindViewById<LinearLayout>(Resource.Id.segment_0)));
            m_segments.Add(new Tuple<TimeSpan, LinearLayout>(TimeSpan.FromHours(3), m_viewMain.FindViewById<LinearLayout>(Resource.Id.segment_1)));
            m_segments.Add(new Tuple<TimeSpan, LinearLayout>(TimeSpan.FromHours(6), m_viewMain.FindViewById<LinearLayout>(Resource.Id.segment_2)));
            m_segments.Add(new Tuple<TimeSpan, LinearLayout>(TimeSpan.FromHours(9), m_viewMain.FindViewById<LinearLayout>(Resource.Id.segment_3)));
            m_segments.Add(new Tuple<TimeSpan, LinearLayout>(TimeSpan.FromHours(12), m_viewMain.FindViewById<LinearLayout>(Resource.Id.segment_4)));
            m_segments.Add(new Tuple<TimeSpan, LinearLayout>(TimeSpan.FromHours(15), m_viewMain.FindViewById<LinearLayout>(Resource.Id.segment_5)));
            m_segments.Add(new Tuple<TimeSpan, LinearLayout>(TimeSpan.FromHours(18), m_viewMain.FindViewById<LinearLayout>(Resource.Id.segment_6)));
            m_segments.Add(new Tuple<TimeSpan, LinearLayout>(TimeSpan.FromHours(21), m_viewMain.FindViewById<LinearLayout>(Resource.Id.segment_7)));

            return m_viewMain;
        }
        #endregion

        #region · Helpers ·
        #region _CreateView
        private View _CreateView(int weight, bool comfort)
        {
            var view = new View(Activity);
            // A zero width plus a weight makes the LinearLayout share its width among the children
            // in proportion to their weights.
            var layoutParams = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.MatchParent, weight);
            view.LayoutParameters = layoutParams;

            Color comfortColor = Resources.GetColor(Resource.Color.comfort);
            Color ecoColor = Resources.GetColor(Resource.Color.economy);

            view.SetBackgroundColor(comfort ? comfortColor: ecoColor);
            return view;
        }
        #endregion

        #region _BuildDataSource
        /// <summary>
        /// Builds the datasource used to draw the timebar.
        /// </summary>
        /// <param name="dailyPlan">The daily plan used as basis for
        /// computing the datasource.</param>
        /// <returns>The created datasource.</returns>
        private List<List<SegmentItem>> _BuildDataSource(DailyPlan dailyPlan)
        {
            var retVal = new List<List<SegmentItem>>();

            foreach (var timeItem in m_segments)
            {
                var segments = new List<SegmentItem>();
                retVal.Add(segments);
                var time = timeItem.Item1;
                // The range ends 1 ms before the next segment begins, for example 03:00 to
                // 05:59:59.999, so it never reaches the next segment's start.
                Range<TimeSpan> range = new Range<TimeSpan>(time, time.Add(TimeSpan.FromHours(3).Subtract(TimeSpan.FromMilliseconds(1))));
                var slicesSubset = dailyPlan.Slices.Where(s => s.Overlaps(range)).ToArray();

                foreach (var slice in slicesSubset)
                {
                    // A slice covering the whole segment becomes a single run of weight 12.
                    if (slice.Contains(range))
                    {
                        segments.Add(new SegmentItem(weight: 12, isComfort: slice.TemperatureId == 1));
                        continue;
                    }

                    if (slice.IsContainedBy(range))
                    {
                        // Integer division drops any remainder. For example, a 45-minute slice
                        // with a Tick of 15 gives weight 3.
                        var weight = (((int) slice.Duration.TotalMinutes)/Tick);
                        segments.Add(new SegmentItem(weight: weight, isComfort: slice.TemperatureId == 1));
                        continue;
                    }
                    var overlap = range.Intersect(slice);
                    var intersectDuration = overlap.UpperBound.Subtract(overlap.LowerBound);
                    // For a slice from 04:30 to 07:00 and the segment 03:00 to 05:59:59.999, the
                    // overlap is 89.999 minutes. The ceiling step turns that into 90, and 90 / 15
                    // gives weight 6.
                    var intersectSegmentNumber = ((int) MathEx.Ceiling(intersectDuration.TotalMinutes, 0))/Tick;
                    segments.Add(new SegmentItem(weight: intersectSegmentNumber, isComfort: slice.TemperatureId == 1));
                }
            }

            return retVal;
        }
        #endregion
        #endregion
    }
}
