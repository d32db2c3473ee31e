/*
 * Shows up to five shower slots, each a shower toggle paired with a person toggle, and turns
 * touches on them into click events. NewInstance stores its settings in the Arguments bundle under
 * the property names, and the properties read them back, with Enabled, ReadOnly and WheType able
 * to be overridden through the fragment state. OnCreateView inflates the layout, fills the
 * per-slot view lists, tags each slot with its 1-based number and hides slots above the maximum.
 * It must run before UpdateShowersUI, ShowRemainingTime, RemainingTime or
 * ShowOrHideMenUnderShowers, which all use the lists and label it fills. UpdateShowersUI redraws
 * every slot from counts, and OnTouch raises ShowerClick with the slot number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Graphics.Drawables;
using Android.Support.V4.Content;
using QuanoLin.Mobile.Core.Services;
using QuanoLin.Mobile.Entities;
using QuanoLin.Mobile.Infrastructure;
using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Droid;
using UtilsLite.Patterns;
using UtilsLite.Reflection;
using Math = System.Math;
using Animation = Android.Views.Animations.Animation;

using Android.OS;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;

namespace QuanoLin.Mobile
{

    /// <summary>
    /// The fragment is itself the touch listener registered on the slot views, so every touch on
    /// them arrives in OnTouch.
    /// </summary>
    public class ShowersFragment : FragmentBase<ShowersFragment.MyState>, View.IOnTouchListener
    {
        /// <summary>
        /// Each member is nullable; null means the value passed to NewInstance, read from
        /// Arguments, is used instead.
        /// </summary>
        public class MyState
        {
            public bool? Enabled { get; set; }
            public bool? ReadOnly { get; set; }
            public eWheType? WheType { get; set; }
        }

        /// <summary>
        /// Holds the two toggles of one slot so that state changes can address both by a single
        /// index.
        /// </summary>
        public class MyTuple
        {
            private readonly ToggleButton m_shower;
            private readonly ToggleButton m_man;
            public MyTuple(ToggleButton shower, ToggleButton man)
            {
                m_shower = shower;
                m_man = man;
            }
            public ToggleButton Shower { get { return m_shower; } }
            public ToggleButton Man { get { return m_man; } }
        }


        private View m_mainView;
        /// <summary>
        /// Index 0 to 4 stands for shower 1 to 5; the list is rebuilt on each OnCreateView.
        /// </summary>
        readonly List<MyTuple> m_tuples = new List<MyTuple>(4);
        /// <summary>
        /// Uses the same index as m_tuples; OnTouch recolors the container of the touched slot
        /// through it.
        /// </summary>
        readonly List<LinearLayout> m_showerContainers = new List<LinearLayout>();

        /// <summary>
        /// Holds the same shower toggles as m_tuples, used here to register the touch listener.
        /// </summary>
        readonly List<ToggleButton> m_showerImageContainers = new List<ToggleButton>();
        /// <summary>
        /// Holds the same person toggles as m_tuples, used to register the touch listener and to
        /// show or hide them as a group.
        /// </summary>
        readonly List<ToggleButton> m_showerPersonContainers = new List<ToggleButton>();


        /// <summary>
        /// Starts hidden; shown only through ShowRemainingTime.
        /// </summary>
        private TextView m_lbRemainingTime;

        /// <summary>
        /// Fails its precondition unless maxRequestableShowers is 1 to 5 and wheType is neither the
        /// unknown nor the last enum value. Each bundle key is the name of the matching property,
        /// so the getters below find the same keys.
        /// </summary>
        public static ShowersFragment NewInstance(int maxRequestableShowers, eWheType wheType, bool enabled = true,
            bool readOnly = false)
        {
            Check.That<PreCondition>().WithId("171010172745")
                .IsTrue(maxRequestableShowers > 0 && maxRequestableShowers <= 5)
                .WithId("181115160649")
                .IsTrue(wheType != eWheType.WhwUnknown && wheType != eWheType.WhwLast);

            var fragment = new ShowersFragment();
            var args = new global::Android.OS.Bundle();
            args.PutInt(ReflectionHelper.PropertyName<ShowersFragment, int>(Null.OfType<ShowersFragment>(), x => x.MaxRequestableShowers), maxRequestableShowers);
            args.PutBoolean(ReflectionHelper.PropertyName<ShowersFragment, bool>(Null.OfType<ShowersFragment>(), x => x.Enabled), enabled);
            args.PutBoolean(ReflectionHelper.PropertyName<ShowersFragment, bool>(Null.OfType<ShowersFragment>(), x => x.ReadOnly), readOnly);
            // The enum is stored as an int; the WheType getter narrows it back through byte.
            args.PutInt(ReflectionHelper.PropertyName<ShowersFragment, eWheType>(Null.OfType<ShowersFragment>(), x => x.WheType), (int) wheType);
            fragment.Arguments = args;
            return fragment;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {

            // Only the Velis type picks its layout by market, from the current gateway; every
            // other type uses the App4 layout.
            if (WheType == eWheType.WhwVelis)
            {
                if (m_marketService.Value.IsIndiaMarket(AppState.CurrentGatewayId))
                    m_mainView = inflater.Inflate(Resource.Layout.ShowersViewForIndiaApp3, container, false);
                else
                    m_mainView = inflater.Inflate(Resource.Layout.ShowersViewApp4, container, false);
            }
            else
            {
                m_mainView = inflater.Inflate(Resource.Layout.ShowersViewApp4, container, false);
            }

            // Clearing first keeps each list at five entries when the view is created again;
            // otherwise indexes would reach views from an earlier layout.
            m_tuples.Clear();
            m_tuples.Add(new MyTuple(m_mainView.FindViewById<ToggleButton>(Resource.Id.imgShower1), m_mainView.FindViewById<ToggleButton>(Resource.Id.imgMan1)));
            m_tuples.Add(new MyTuple(m_mainView.FindViewById<ToggleButton>(Resource.Id.imgShower2), m_mainView.FindViewById<ToggleButton>(Resource.Id.imgMan2)));
            m_tuples.Add(new MyTuple(m_mainView.FindViewById<ToggleButton>(Resource.Id.imgShower3), m_mainView.FindViewById<ToggleButton>(Resource.Id.imgMan3)));
            m_tuples.Add(new MyTuple(m_mainView.FindViewById<ToggleButton>(Resource.Id.imgShower4), m_mainView.FindViewById<ToggleButton>(Resource.Id.imgMan4)));
            m_tuples.Add(new MyTuple(m_mainView.FindViewById<ToggleButton>(Resource.Id.imgShower5), m_mainView.FindViewById<ToggleButton>(Resource.Id.imgMan5)));

            m_showerContainers.Clear();
            m_showerContainers.Add(m_mainView.FindViewById<LinearLayout>(Resource.Id.containerShower1));
            m_showerContainers.Add(m_mainView.FindViewById<LinearLayout>(Resource.Id.containerShower2));
            m_showerContainers.Add(m_mainView.FindViewById<LinearLayout>(Resource.Id.containerShower3));
            m_showerContainers.Add(m_mainView.FindViewById<LinearLayout>(Resource.Id.containerShower4));
            m_showerContainers.Add(m_mainView.FindViewById<LinearLayout>(Resource.Id.containerShower5));
            // When disabled, the containers also get the listener, and OnTouch consumes their
            // touches before it reads any tag; containers are never tagged.
            if (!Enabled)
            {
                foreach (var showerView in m_showerContainers)
                    showerView.SetOnTouchListener(this);
            }

            m_showerImageContainers.Clear();
            m_showerImageContainers.Add(m_mainView.FindViewById<ToggleButton>(Resource.Id.imgShower1));
            m_showerImageContainers.Add(m_mainView.FindViewById<ToggleButton>(Resource.Id.imgShower2));
            m_showerImageContainers.Add(m_mainView.FindViewById<ToggleButton>(Resource.Id.imgShower3));
            m_showerImageContainers.Add(m_mainView.FindViewById<ToggleButton>(Resource.Id.imgShower4));
            m_showerImageContainers.Add(m_mainView.FindViewById<ToggleButton>(Resource.Id.imgShower5));
            // Shower and person toggles get the listener whether or not the fragment is enabled.
            foreach (var showerView in m_showerImageContainers)
                showerView.SetOnTouchListener(this);

            m_showerPersonContainers.Clear();
            m_showerPersonContainers.Add(m_mainView.FindViewById<ToggleButton>(Resource.Id.imgMan1));
            m_showerPersonContainers.Add(m_mainView.FindViewById<ToggleButton>(Resource.Id.imgMan2));
            m_showerPersonContainers.Add(m_mainView.FindViewById<ToggleButton>(Resource.Id.imgMan3));
            m_showerPersonContainers.Add(m_mainView.FindViewById<ToggleButton>(Resource.Id.imgMan4));
            m_showerPersonContainers.Add(m_mainView.FindViewById<ToggleButton>(Resource.Id.imgMan5));
            foreach (var showerView in m_showerPersonContainers)
                showerView.SetOnTouchListener(this);

            // Hides every container above the maximum; for example a maximum of 3 hides containers
            // 4 and 5, and 5 hides none.
            if (this.MaxRequestableShowers == 1)
            {
                m_mainView.FindViewById<LinearLayout>(Resource.Id.containerShower2).Visibility = ViewStates.Gone;
                m_mainView.FindViewById<LinearLayout>(Resource.Id.containerShower3).Visibility = ViewStates.Gone;
                m_mainView.FindViewById<LinearLayout>(Resource.Id.containerShower4).Visibility = ViewStates.Gone;
                m_mainView.FindViewById<LinearLayout>(Resource.Id.containerShower5).Visibility = ViewStates.Gone;
            }

            if (this.MaxRequestableShowers == 2)
            {
                m_mainView.FindViewById<LinearLayout>(Resource.Id.containerShower3).Visibility = ViewStates.Gone;
                m_mainView.FindViewById<LinearLayout>(Resource.Id.containerShower4).Visibility = ViewStates.Gone;
                m_mainView.FindViewById<LinearLayout>(Resource.Id.containerShower5).Visibility = ViewStates.Gone;
            }

            if (this.MaxRequestableShowers == 3)
            {
                m_mainView.FindViewById<LinearLayout>(Resource.Id.containerShower4).Visibility = ViewStates.Gone;
                m_mainView.FindViewById<LinearLayout>(Resource.Id.containerShower5).Visibility = ViewStates.Gone;
            }

            if (this.MaxRequestableShowers == 4)
            {
                m_mainView.FindViewById<LinearLayout>(Resource.Id.containerShower5).Visibility = ViewStates.Gone;
            }

            // Only visible slots get tags; slot index 2 gets tag 3, which OnTouch parses back to
            // shower number 3.
            for (int i = 0; i < MaxRequestableShowers; i++)
            {
                var tuple = m_tuples[i];
                tuple.Shower.Tag = i + 1;
                tuple.Man.Tag = i + 1;
            }

            // The label is looked up once and reused by the remaining-time methods.
            m_lbRemainingTime = m_mainView.FindViewById<TextView>(Resource.Id.lbRemainingTime);
				FontManager.SetTypeface(m_lbRemainingTime);

            m_lbRemainingTime.Visible(false);
            return m_mainView;
        }

        /// <summary>
        /// Stops any water animation and unchecks both toggles, the base state UpdateShowersUI
        /// starts from.
        /// </summary>
        void _SetStateDisabled(int showerIdx)
        {
            m_tuples[showerIdx].Shower.ClearAnimation();
            m_tuples[showerIdx].Shower.Checked = false;
            m_tuples[showerIdx].Man.Checked = false;
        }

        /// <summary>
        /// The shower shows as available; the person toggle tells whether this slot is also
        /// requested.
        /// </summary>
        void _SetStateReady(int showerIdx, bool requested)
        {
            m_tuples[showerIdx].Shower.ClearAnimation();
            m_tuples[showerIdx].Shower.Checked = true;
            m_tuples[showerIdx].Man.Checked = requested;
        }

        /// <summary>
        /// Starts the fading water animation on the shower and checks both toggles.
        /// </summary>
        void _SetStateInProgress(int showerIdx)
        {
            var animationWater = AnimationUtils.LoadAnimation(this.Activity, Resource.Anim.alpha_disapiring);
            var animationWaterReversed = AnimationUtils.LoadAnimation(Activity, Resource.Anim.alpha_disapiring_reversed);
            m_tuples[showerIdx].Shower.StartAnimation(animationWater);
            m_tuples[showerIdx].Shower.Checked = true;
            m_tuples[showerIdx].Man.Checked = true;
        }

        /// <summary>
        /// Checks only the person toggle; the shower keeps the unchecked state set by the reset in
        /// UpdateShowersUI.
        /// </summary>
        void _SetStateRequested(int showerIdx)
        {
            m_tuples[showerIdx].Shower.ClearAnimation();
            m_tuples[showerIdx].Man.Checked = true;
        }

        public void ShowRemainingTime(bool show)
        {
            m_lbRemainingTime.Visible(show);
        }

        public void RemainingTime(string remainingTimeText)
        {
            m_lbRemainingTime.Text = remainingTimeText;
        }


        /// <summary>
        /// Used only in OnCreateView to choose the Velis layout.
        /// </summary>
        private readonly Injectable<IMarketService> m_marketService = new Injectable<IMarketService>();

        /// <summary>
        /// Resets all five slots, then fills them from the counts, which must not exceed five. With
        /// requested 3, available 1 and heating true, slot 1 is ready with its person checked and
        /// slots 2 and 3 are in progress. With requested 1, available 2 and heating false, both
        /// slots are ready and only slot 1 has its person checked.
        /// </summary>
        public void UpdateShowersUI(int requestedShowers, bool heating, int availableShowers)
        {
            for (int idx = 0; idx < m_tuples.Count; ++idx)
            {
                _SetStateDisabled(idx);
            }

            // Slots up to the larger count are drawn; requested slots past the available ones show
            // as in progress or requested.
            int maxIdx = Math.Max(availableShowers, requestedShowers);
            for (int idx = 0; idx < maxIdx; ++idx)
            {
                if (idx < availableShowers)
                {
                    _SetStateReady(idx, idx < requestedShowers);
                    continue;
                }

                if (heating)
                {
                    _SetStateInProgress(idx);
                }
                else
                {
                    _SetStateRequested(idx);
                }
            }
        }

        /// <summary>
        /// Returns -1 when the key is missing, in which case OnCreateView hides no containers and
        /// tags no slots.
        /// </summary>
        public int MaxRequestableShowers
        {
            get { return Arguments.GetInt(ReflectionHelper.PropertyName<ShowersFragment, int>(Null.OfType<ShowersFragment>(), x => x.MaxRequestableShowers), -1); }
        }

        /// <summary>
        /// A value set through the state wins; otherwise the bundle value is used, which is false
        /// when the key is absent.
        /// </summary>
        public bool Enabled
        {
            get { return _State.Enabled ?? Arguments.GetBoolean(ReflectionHelper.PropertyName<ShowersFragment, bool>(Null.OfType<ShowersFragment>(), x => x.Enabled)); }
            set { _State.Enabled = value; }
        }

        /// <summary>
        /// Resolved like Enabled: the state override first, then the bundle value.
        /// </summary>
        public bool ReadOnly
        {
            get { return _State.ReadOnly ?? Arguments.GetBoolean(ReflectionHelper.PropertyName<ShowersFragment, bool>(Null.OfType<ShowersFragment>(), x => x.ReadOnly)); }
            set { _State.ReadOnly = value; }
        }

        /// <summary>
        /// Resolved like Enabled, but the stored int goes through byte before becoming the enum.
        /// </summary>
        public eWheType WheType
        {
            get
            {
                return _State.WheType ??
                       (eWheType)(byte)Arguments.GetInt(ReflectionHelper.PropertyName<ShowersFragment, eWheType>(Null.OfType<ShowersFragment>(), x => x.WheType));
            }
            set { _State.WheType = value; }
        }


        /// <summary>
        /// Raised on touch-up with the 1-based shower number taken from the touched view's tag.
        /// </summary>
        public event EventHandler<EventArgs<int>> ShowerClick;

        /// <summary>
        /// Changes only the person toggles; the shower toggles stay visible.
        /// </summary>
        public void ShowOrHideMenUnderShowers(bool show)
        {
            foreach (var container in m_showerPersonContainers)
                container.Visible(show);
        }

        /// <summary>
        /// Always returns true, so the views never handle the touch themselves. The disabled and
        /// read-only checks come before the tag is parsed, and read-only only shows a toast.
        /// </summary>
        public bool OnTouch(View v, MotionEvent e)
        {
            if (!Enabled)
            {
                return true;
            }
            if (ReadOnly)
            {
                MessageBox.ShowToast(this.Activity, this.Resources.GetString(Resource.String.NoAccessToServicePleaseContactYourInstaller), false);
                return true;
            }
            // The tag holds the 1-based number set in OnCreateView; the index subtracts one to
            // address the lists.
            int showerNumber = int.Parse(v.Tag.ToString());
            int showerIndex = showerNumber - 1;
            switch (e.Action)
            {
                // Highlights the container while the finger is down.
                case MotionEventActions.Down:
                    {
                        m_showerContainers[showerIndex]
                            .SetBackgroundColor(this.Resources.GetColor(Resource.Color.TouchDown));
                    }
                    break;

                // Raises the click first, then clears the highlight.
                case MotionEventActions.Up:
                    {
                        ShowerClick?.Invoke(this, new EventArgs<int>(showerNumber));

                        m_showerContainers[showerIndex]
                            .SetBackgroundColor(this.Resources.GetColor(Resource.Color.TouchUp));
                    }
                    break;

                // Keeps the highlight while the finger moves.
                case MotionEventActions.Move:
                    break;

                // Other actions, such as Cancel, clear the highlight without raising a click.
                default:
                    {
                        m_showerContainers[showerIndex]
                            .SetBackgroundColor(this.Resources.GetColor(Resource.Color.TouchUp));
                    }
                    break;
            }
            return true;
        }

    }//ShowersFragment



}//ns
